// Stand-in game server: the UDP side of the protocol the client's socketplugin/Session speaks
// (51-byte datagrams, message layouts both ways, ack 97, heartbeat 105 -> 127, the login secret).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using socketplugin;

namespace GameServer
{
    public partial class GameServer
    {
        /// <summary>
        /// Request handlers by command. The Message holds the (decompressed) payload with the read
        /// position at its start, so a handler reads the fields with myIO in the client's order
        /// (userid first for every command but 1). Handlers run under Gate, one at a time.
        /// </summary>
        public readonly Dictionary<byte, Action<Client, Message>> Udp = new Dictionary<byte, Action<Client, Message>>();

        /// <summary>Commands accepted from a client that is not logged in.</summary>
        public readonly HashSet<byte> OpenCommands = new HashSet<byte> { 1, 58, 97, 105 };

        /// <summary>
        /// Replies leave this many ms after they are made, as they would across a network: every
        /// centersendmessage call registers its reply listener just after sending, so an answer back
        /// within microseconds on loopback could find no listener yet.
        /// </summary>
        public int LatencyMs = 10;

        Socket udp;
        Thread udpThread, sendThread;
        readonly Queue<Outgoing> outgoing = new Queue<Outgoing>();

        class Outgoing
        {
            public long Due;
            public byte[] Data;
            public EndPoint To;
        }
        volatile bool running;
        int nextMessageId;
        readonly Dictionary<string, byte[][]> fragments = new Dictionary<string, byte[][]>();

        public int UdpPort { get { return ((IPEndPoint)udp.LocalEndPoint).Port; } }

        void StartUdp(int port)
        {
            udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udp.Bind(new IPEndPoint(IPAddress.Loopback, port));
            udpThread = new Thread(ReceiveLoop);
            udpThread.IsBackground = true;
            udpThread.Start();
            sendThread = new Thread(SendLoop);
            sendThread.IsBackground = true;
            sendThread.Start();
        }

        void SendLoop()
        {
            while (running)
            {
                Outgoing o;
                lock (outgoing)
                {
                    if (outgoing.Count == 0) Monitor.Wait(outgoing, 100);
                    if (outgoing.Count == 0) continue;
                    o = outgoing.Dequeue();
                }
                long wait = o.Due - Environment.TickCount64;
                if (wait > 0) Thread.Sleep((int)wait);
                try
                {
                    udp.SendTo(o.Data, o.To);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }

        void ReceiveLoop()
        {
            byte[] buf = new byte[2048];
            while (running)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try
                {
                    n = udp.ReceiveFrom(buf, ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                byte[] whole = Reassemble((IPEndPoint)from, buf, n);
                if (whole == null) continue;
                lock (Gate)
                {
                    try
                    {
                        Handle((IPEndPoint)from, whole);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("udp error: " + e);
                    }
                }
            }
        }

        /// <summary>Collects the 44-byte slices of one message id; returns the message once complete.</summary>
        byte[] Reassemble(IPEndPoint from, byte[] b, int n)
        {
            if (n != 51) return null;
            int id = ReadInt(b, 0);
            int pos = b[4], count = b[5], used = b[6];
            if (used > 44 || pos < 1 || pos > count) return null;
            string key = from + "/" + id;
            byte[][] parts;
            lock (fragments)
            {
                if (!fragments.TryGetValue(key, out parts))
                {
                    parts = new byte[count][];
                    fragments[key] = parts;
                }
                if (parts.Length != count) return null;
                byte[] slice = new byte[used];
                Buffer.BlockCopy(b, 7, slice, 0, used);
                parts[pos - 1] = slice;
                int total = 0;
                foreach (byte[] p in parts)
                {
                    if (p == null) return null;
                    total += p.Length;
                }
                fragments.Remove(key);
                byte[] whole = new byte[total];
                int k = 0;
                foreach (byte[] p in parts)
                {
                    Buffer.BlockCopy(p, 0, whole, k, p.Length);
                    k += p.Length;
                }
                return whole;
            }
        }

        /// <summary>Client message: u8 cmd, u8 quicklz, i32 ackid, i32 len, payload, i32 secret.</summary>
        void Handle(IPEndPoint from, byte[] a)
        {
            if (a.Length < 10) return;
            byte cmd = a[0];
            int ackid = ReadInt(a, 2);
            int len = ReadInt(a, 6);
            if (len < 0 || a.Length < 10 + len) return;
            byte[] payload = new byte[len];
            Buffer.BlockCopy(a, 10, payload, 0, len);
            if (a[1] == 1) payload = QuickLZ.decompress(payload);
            int secret = a.Length >= 14 + len ? ReadInt(a, 10 + len) : 0;
            Client c = ClientFor(from, secret);
            if (ackid >= 0)
            {
                Message ack = new Message((byte)97);
                myIO.writeInt(ackid, ack);
                Send(c, ack);
                if (!c.SeenAcks.Add(ackid)) return;   // a resend of a message already handled
            }
            Message m = new Message(cmd, payload, ackid, 0, 0, true, secret);
            if (cmd == 97) return;                     // we send nothing that asks for an ack
            if (cmd == 105)
            {
                if (payload.Length < 8) return;
                Message pong = new Message((byte)127);
                pong.getBuffer().ensureAvail(8);
                pong.getBuffer().writeBytes(payload, 0, 8);
                Send(c, pong);
                return;
            }
            if (!OpenCommands.Contains(cmd))
            {
                Account acc = c.LoggedIn;
                if (acc == null || payload.Length < 4 || ReadInt(payload, 0) != acc.UserId)
                {
                    if (Log) Console.WriteLine("udp " + cmd + " dropped: not logged in");
                    return;
                }
            }
            if (Log) Console.WriteLine("udp " + cmd + " from " + (c.Account != null ? "uid " + c.Account.UserId : from.ToString()) + " (" + len + " bytes)");
            Action<Client, Message> h;
            if (Udp.TryGetValue(cmd, out h)) h(c, m);
            else if (Log) Console.WriteLine("udp " + cmd + ": no handler");
        }

        /// <summary>
        /// Sends m to the client: u8 cmd, i64 server ms, u8 0 (not compressed), i32 -1 (no ack wanted),
        /// i32 len, payload, then the client's secret when it has one; cut into 51-byte datagrams that
        /// leave LatencyMs later, in order.
        /// </summary>
        public void Send(Client c, Message m)
        {
            if (c == null || c.EndPoint == null) return;
            BufferData data = m.getBuffer();
            int len = data.getLength();
            int total = 18 + len + (c.Secret != 0 ? 4 : 0);
            byte[] a = new byte[total];
            a[0] = m.getCmd();
            long now = Now;
            for (int i = 0; i < 8; i++) a[1 + i] = (byte)(now >> (56 - 8 * i));
            a[9] = 0;
            WriteInt(a, 10, -1);
            WriteInt(a, 14, len);
            Buffer.BlockCopy(data.getData(), 0, a, 18, len);
            if (c.Secret != 0) WriteInt(a, 18 + len, c.Secret);
            int count = (total + 43) / 44;
            int id = Interlocked.Increment(ref nextMessageId);
            for (int i = 0; i < count; i++)
            {
                int used = Math.Min(44, total - i * 44);
                byte[] d = new byte[51];
                WriteInt(d, 0, id);
                d[4] = (byte)(i + 1);
                d[5] = (byte)count;
                d[6] = (byte)used;
                Buffer.BlockCopy(a, i * 44, d, 7, used);
                lock (outgoing)
                {
                    outgoing.Enqueue(new Outgoing { Due = Environment.TickCount64 + LatencyMs, Data = d, To = c.EndPoint });
                    Monitor.Pulse(outgoing);
                }
            }
        }

        /// <summary>Sends m to the account's client if it is logged in.</summary>
        public void Push(Account a, Message m)
        {
            if (a != null && a.Online && a.Client != null) Send(a.Client, m);
        }

        static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
