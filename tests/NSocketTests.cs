/*
 * Tests the game connection, NSocket, against a loopback TcpListener that plays the server and
 * reads and writes frames by hand. The constructor clears the singleton socket, starts the
 * listener and registers observers that count network_connected and network_closed notices;
 * Dispose undoes each of these. Notices and replies are waited for with Pump, which calls Update
 * in a loop. Handler swaps an entry in NetDataMgr's handler table for the duration of a using
 * block.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetProtocal;
using ProtoBuf;
using Xunit;

// The game connection: its framing against a plain TCP peer, the dispatch of replies on Update and
// the connected/closed notices the login and reconnect flows listen to.
public class NSocketTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which the tests read back from LocalEndpoint.
    /// </summary>
    private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Exact counts are asserted, so a duplicated notice shows up as 2 rather than passing.
    /// </summary>
    private int m_connected;
    private int m_closed;

    public NSocketTests()
    {
        // The socket is a shared singleton, so a connection or status left by another test is
        // dropped first.
        NSocket.GetInstance().Destroy();
        m_listener.Start();
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_connected, OnConnected);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_closed, OnClosed);
    }

    public void Dispose()
    {
        NSocket.GetInstance().Destroy();
        m_listener.Stop();
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }

    // A request goes out as big-endian length of the rest, id, serviceNo, protobuf body; the reply
    // to it reaches the handler registered for its serviceNo on Update, after a frame nobody
    // handles; the peer closing posts network_closed, and sending afterwards is dropped.
    [Fact]
    public void RequestIsFramedAndTheReplyIsDispatchedOnUpdate()
    {
        NSocket socket = NSocket.GetInstance();
        long received = 0;
        // received stays 0 until this handler runs, which is what Pump waits on below; passing
        // null for s2c_get_login_host leaves that serviceNo with no handler at all.
        using (Handler(serviceNo.s2c_heart_check, new NetHandle<s2c_heart_check>(m => received = ((s2c_heart_check)m).long_time)))
        using (Handler(serviceNo.s2c_get_login_host, null))
        {
            socket.SetIpAddress("127.0.0.1", ((IPEndPoint)m_listener.LocalEndpoint).Port);
            socket.ConnectServer();
            using (TcpClient peer = m_listener.AcceptTcpClient())
            {
                NetworkStream stream = peer.GetStream();
                Pump(() => m_connected == 1);
                Assert.Equal(NSocket.EStatus.e_connected, socket.GetStatus());

                socket.SendData(serviceNo.c2s_login, new c2s_login { token = "t0k", platformID = 7 });
                byte[] rest;
                // Frames other than the login are skipped; serviceNo sits at offset 4 of the rest,
                // right after the 4-byte id.
                do
                {
                    rest = ReadFrame(stream);
                }
                while (BinaryPrimitives.ReadUInt16BigEndian(rest.AsSpan(4)) != (ushort)serviceNo.c2s_login);
                int id = BinaryPrimitives.ReadInt32BigEndian(rest);
                // The body starts at offset 6, after the id and serviceNo.
                c2s_login body = Serializer.Deserialize<c2s_login>(new MemoryStream(rest, 6, rest.Length - 6));
                Assert.Equal("t0k", body.token);
                Assert.Equal(7, body.platformID);

                // The unhandled frame goes first, so the heart check arriving proves dispatch
                // carries on past it.
                WriteFrame(stream, id, serviceNo.s2c_get_login_host, new s2c_get_login_host());
                WriteFrame(stream, id, serviceNo.s2c_heart_check, new s2c_heart_check { long_time = 1234567890123L });
                Pump(() => received != 0);
                Assert.Equal(1234567890123L, received);
            }
            // The peer was closed on leaving the using block above.
            Pump(() => m_closed == 1);
            Assert.Equal(NSocket.EStatus.e_closed, socket.GetStatus());
            socket.SendData(serviceNo.c2s_heart_check, null, true);
            // The close did not raise a second connected notice.
            Assert.Equal(1, m_connected);
        }
    }

    // A refused attempt posts network_closed; when a retry has replaced an attempt, the old
    // attempt's failure is ignored and the retry connects.
    [Fact]
    public void RefusedAttemptPostsClosedUnlessARetryReplacedIt()
    {
        NSocket socket = NSocket.GetInstance();
        // No listener is on this port, so the attempt is refused.
        int deadPort = GameProcess.FreePort();

        socket.SetIpAddress("127.0.0.1", deadPort);
        socket.ConnectServer();
        Pump(() => m_closed == 1);
        Assert.Equal(NSocket.EStatus.e_closed, socket.GetStatus());

        // This attempt still targets the dead port; the next call replaces it with one to the
        // listener, and its later refusal must not post another closed notice.
        socket.ConnectServer();
        socket.SetIpAddress("127.0.0.1", ((IPEndPoint)m_listener.LocalEndpoint).Port);
        socket.ConnectServer();
        using (TcpClient peer = m_listener.AcceptTcpClient())
        {
            Pump(() => m_connected == 1);
            // The sleep and extra Update give the replaced attempt's refusal time to arrive and be
            // handled before the counts are checked.
            Thread.Sleep(200);
            socket.Update();
            Assert.Equal(1, m_closed);
            Assert.Equal(NSocket.EStatus.e_connected, socket.GetStatus());
        }
    }

    private void OnConnected(INotification n)
    {
        m_connected++;
    }

    private void OnClosed(INotification n)
    {
        m_closed++;
    }

    // Runs NSocket.Update, as Main does each frame, until done holds (at most 5 s).
    private static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(5);
        while (!done() && DateTime.UtcNow < end)
        {
            NSocket.GetInstance().Update();
            Thread.Sleep(10);
        }
        // Checked once more after the deadline, so a condition never met fails the test instead of
        // ending the loop silently.
        Assert.True(done());
    }

    // Puts handler (or none) in NetDataMgr for the test and restores what was there afterwards.
    private static IDisposable Handler(serviceNo no, BaseNetHandle handler)
    {
        var handlers = Singleton<NetDataMgr>.instance.m_Mrgs;
        BaseNetHandle saved;
        // Removing first means a null handler leaves the serviceNo unhandled rather than keeping
        // the old one.
        bool had = handlers.TryGetValue(no, out saved);
        handlers.Remove(no);
        if (handler != null)
        {
            handlers[no] = handler;
        }
        return new Restore(() =>
        {
            handlers.Remove(no);
            if (had)
            {
                handlers[no] = saved;
            }
        });
    }

    private static byte[] ReadFrame(Stream stream)
    {
        // The prefix counts only the bytes after itself: id, serviceNo and body.
        byte[] rest = new byte[BinaryPrimitives.ReadInt32BigEndian(ReadBytes(stream, 4))];
        return ReadBytes(stream, rest.Length);
    }

    private static byte[] ReadBytes(Stream stream, int count)
    {
        byte[] buffer = new byte[count];
        // ReadExactly blocks until all count bytes arrive and throws if the stream ends first.
        stream.ReadExactly(buffer, 0, count);
        return buffer;
    }

    private static void WriteFrame(Stream stream, int id, serviceNo no, IExtensible body)
    {
        MemoryStream message = new MemoryStream();
        Serializer.NonGeneric.Serialize(message, body);
        // The header is 10 bytes (length 4, id 4, serviceNo 2); a 5-byte body gives a 15-byte
        // frame whose length field reads 11.
        byte[] frame = new byte[10 + message.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame, frame.Length - 4);
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), id);
        BinaryPrimitives.WriteUInt16BigEndian(frame.AsSpan(8), (ushort)no);
        message.ToArray().CopyTo(frame, 10);
        stream.Write(frame, 0, frame.Length);
    }

    private sealed class Restore : IDisposable
    {
        private readonly Action m_action;

        public Restore(Action action)
        {
            m_action = action;
        }

        public void Dispose()
        {
            m_action();
        }
    }
}
