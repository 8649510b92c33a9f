using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using NetProtocal;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// The game's connection to the gate and game servers. A message on the wire is an int32 length
/// of the rest, an int32 correlation id, a uint16 serviceNo and the protobuf body, the integers
/// big-endian (ConvertEndian); a reply carries the id of its request. Connecting and receiving run
/// on a thread per connection, which decodes each body to the type registered in
/// NetDataMgr.m_Mrgs and queues it; Update, on the main thread, runs the queue: the handlers and
/// the network_connected / network_closed notifications.
/// </summary>
public class NSocket
{
    public enum EStatus
    {
        e_closed,
        e_connecting,
        e_connected,
    }

    /// <summary>
    /// Set while a request sent to be waited for is unanswered; Main keeps its loading mask up
    /// meanwhile.
    /// </summary>
    public static bool _waitflag = false;
    public static long m_sendlen = 0;
    public static long m_receivelen = 0;

    private static NSocket m_instance;

    private Socket m_socket;
    private string m_ip;
    private int m_port;
    private EStatus m_status = EStatus.e_closed;
    private int m_lastId = 0;
    private int m_waitId = 0;
    private Queue<NetData> m_received = new Queue<NetData>();

    public static NSocket GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new NSocket();
        }
        return m_instance;
    }

    /// <summary>
    /// Null while there is no connection or attempt.
    /// </summary>
    public Socket Socket
    {
        get { return m_socket; }
    }

    public EStatus GetStatus()
    {
        return m_status;
    }

    public void SetIpAddress(string ip, int port)
    {
        m_ip = ip;
        m_port = port;
    }

    /// <summary>
    /// Drops the current connection without a notice and connects to the address set last. A
    /// later Update posts network_connected, or network_closed if the attempt fails.
    /// </summary>
    public void ConnectServer()
    {
        Close(false);
        Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
        m_socket = socket;
        m_status = EStatus.e_connecting;
        Singleton<NetDataMgr>.instance.OnNetConnectIng(null);
        string ip = m_ip;
        int port = m_port;
        Thread thread = new Thread(() => Receive(socket, ip, port));
        thread.IsBackground = true;
        thread.Name = "NSocket " + ip + ":" + port;
        thread.Start();
    }

    /// <summary>
    /// A close the game asks for: listeners hear network_closed as for a lost connection.
    /// </summary>
    public void Closed()
    {
        Close(true);
    }

    /// <summary>
    /// On quit: closes without a notice.
    /// </summary>
    public void Destroy()
    {
        Close(false);
        lock (m_received)
        {
            m_received.Clear();
        }
    }

    public void SendData(serviceNo cmd, IExtensible body = null, bool background = true)
    {
        SendData((ushort)cmd, body, background);
    }

    public void SendData<T>(serviceNo cmd, T body, bool background = true) where T : IExtensible
    {
        SendData((ushort)cmd, body, background);
    }

    /// <summary>
    /// Dropped while not connected, so offline play can go on sending. A request that is not
    /// background raises the loading mask until its reply arrives or the connection ends.
    /// </summary>
    public void SendData(ushort cmd, IExtensible body, bool background)
    {
        if (m_status != EStatus.e_connected)
        {
            return;
        }
        MemoryStream stream = new MemoryStream();
        stream.Write(new byte[10], 0, 10);
        if (body != null)
        {
            Serializer.NonGeneric.Serialize(stream, body);
        }
        byte[] frame = stream.ToArray();
        int id = ++m_lastId;
        BitConverter.GetBytes(ConvertEndian.Convert(frame.Length - 4)).CopyTo(frame, 0);
        BitConverter.GetBytes(ConvertEndian.Convert(id)).CopyTo(frame, 4);
        BitConverter.GetBytes(ConvertEndian.Convert(cmd)).CopyTo(frame, 8);
        try
        {
            m_socket.Send(frame);
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            Debug.LogWarning("NSocket send " + (serviceNo)cmd + ": " + e.Message);
            Close(true);
            return;
        }
        m_sendlen += frame.Length;
        if (!background)
        {
            m_waitId = id;
            _waitflag = true;
            Main.SetZhengDang(true);
        }
    }

    /// <summary>
    /// Every frame: runs what the connection thread queued, in order.
    /// </summary>
    public void Update()
    {
        while (true)
        {
            NetData data;
            lock (m_received)
            {
                if (m_received.Count == 0)
                {
                    return;
                }
                data = m_received.Dequeue();
            }
            if (_waitflag && data.m_correlationid == m_waitId)
            {
                EndWait();
            }
            if (data.m_fun != null)
            {
                data.m_fun(data.m_obj);
            }
        }
    }

    private void Enqueue(NetData data)
    {
        lock (m_received)
        {
            m_received.Enqueue(data);
        }
    }

    /// <summary>
    /// The connection thread. Its status changes are queued too, and Update ignores them once
    /// the socket is no longer the current one.
    /// </summary>
    private void Receive(Socket socket, string ip, int port)
    {
        try
        {
            socket.Connect(ip, port);
            Enqueue(new NetData(0, serviceNo.none, o => OnConnected(socket), null));
            byte[] head = new byte[4];
            while (true)
            {
                ReadFully(socket, head, 4);
                byte[] rest = new byte[ConvertEndian.Convert(BitConverter.ToInt32(head, 0))];
                ReadFully(socket, rest, rest.Length);
                Interlocked.Add(ref m_receivelen, 4 + rest.Length);
                int id = ConvertEndian.Convert(BitConverter.ToInt32(rest, 0));
                serviceNo cmd = (serviceNo)ConvertEndian.Convert(BitConverter.ToUInt16(rest, 4));
                BaseNetHandle handle;
                if (!Singleton<NetDataMgr>.instance.m_Mrgs.TryGetValue(cmd, out handle))
                {
                    Debug.LogWarning("NSocket: no handler for " + cmd);
                    Enqueue(new NetData(id, cmd, null, null));
                    continue;
                }
                object body = Serializer.NonGeneric.Deserialize(handle.mType, new MemoryStream(rest, 6, rest.Length - 6));
                Enqueue(new NetData(id, cmd, handle.Handle, (IExtensible)body));
            }
        }
        catch (Exception e)
        {
            if (!(e is SocketException || e is ObjectDisposedException || e is EndOfStreamException))
            {
                Debug.LogError("NSocket " + ip + ":" + port + ": " + e);
            }
            Enqueue(new NetData(0, serviceNo.none, o => OnLost(socket), null));
        }
    }

    private static void ReadFully(Socket socket, byte[] buffer, int count)
    {
        int done = 0;
        while (done < count)
        {
            int n = socket.Receive(buffer, done, count - done, SocketFlags.None);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            done += n;
        }
    }

    private void OnConnected(Socket socket)
    {
        if (socket != m_socket)
        {
            return;
        }
        m_status = EStatus.e_connected;
        Singleton<NetDataMgr>.instance.OnNetConnected(null);
        GlobalFunction.SendNotification(ENotificationIDs.network_connected);
    }

    private void OnLost(Socket socket)
    {
        if (socket == m_socket)
        {
            Close(true);
        }
    }

    private void Close(bool notify)
    {
        Socket socket = m_socket;
        bool wasOpen = m_status != EStatus.e_closed;
        m_socket = null;
        m_status = EStatus.e_closed;
        if (socket != null)
        {
            socket.Close();
        }
        if (_waitflag)
        {
            EndWait();
        }
        if (notify && wasOpen)
        {
            Singleton<NetDataMgr>.instance.OnNetAbort(null);
            GlobalFunction.SendNotification(ENotificationIDs.network_closed);
        }
    }

    private void EndWait()
    {
        _waitflag = false;
        m_waitId = 0;
        Main.SetZhengDang(false);
    }
}
