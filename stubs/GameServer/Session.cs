// Stand-in for the game server: one client connection, in the client's framing (big-endian length, id, serviceNo, body).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using ProtoBuf;

namespace GameServer
{
    public sealed class Session
    {
        private readonly TcpClient m_Client;
        private readonly Protocol m_Protocol;
        private NetworkStream m_Stream;

        public Account Account { get; set; }

        public Session(TcpClient client, Protocol protocol)
        {
            m_Client = client;
            m_Protocol = protocol;
        }

        public void Run()
        {
            try
            {
                NetworkStream stream = m_Stream = m_Client.GetStream();
                while (true)
                {
                    byte[] head = Read(stream, 4);
                    if (head == null)
                    {
                        break;
                    }
                    byte[] rest = Read(stream, BinaryPrimitives.ReadInt32BigEndian(head));
                    if (rest == null || rest.Length < 6)
                    {
                        break;
                    }
                    int id = BinaryPrimitives.ReadInt32BigEndian(rest);
                    ushort serviceNo = BinaryPrimitives.ReadUInt16BigEndian(rest.AsSpan(4));
                    byte[] body = new byte[rest.Length - 6];
                    Array.Copy(rest, 6, body, 0, body.Length);
                    List<KeyValuePair<ushort, object>> replies;
                    try
                    {
                        replies = m_Protocol.Answer(this, serviceNo, body);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("[game server] request " + serviceNo + ": " + e.Message);
                        continue;
                    }
                    foreach (KeyValuePair<ushort, object> reply in replies)
                    {
                        Send(stream, id, reply.Key, reply.Value);
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException || e is SocketException))
                {
                    Console.Error.WriteLine("[game server] session: " + e);
                }
            }
            Close();
        }

        // A message the server sends of itself (a rule's timer), by its class name's serviceNo; dropped once the client is gone.
        public void Push(object message)
        {
            try
            {
                Send(m_Stream, 0, (ushort)(NetProtocal.serviceNo)Enum.Parse(typeof(NetProtocal.serviceNo), message.GetType().Name), message);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        public void Close()
        {
            m_Client.Close();
        }

        private static void Send(NetworkStream stream, int id, ushort serviceNo, object body)
        {
            MemoryStream payload = new MemoryStream();
            Serializer.NonGeneric.Serialize(payload, body);
            int length = 6 + (int)payload.Length;
            byte[] frame = new byte[4 + length];
            BinaryPrimitives.WriteInt32BigEndian(frame, length);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), id);
            BinaryPrimitives.WriteUInt16BigEndian(frame.AsSpan(8), serviceNo);
            payload.ToArray().CopyTo(frame, 10);
            lock (stream)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0)
                {
                    return null;
                }
                done += n;
            }
            return buffer;
        }
    }
}
