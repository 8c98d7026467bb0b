/*
 * The tests check the byte codec by writing values with myIO and reading them back. They send a
 * client Message through Session.sendMessageUDP over loopback sockets, collect the 51-byte
 * datagrams and join them again. ServerBytes builds the server-side header and payload, and
 * Reassemble and Datagrams cut these bytes into 44-byte slices. The slices are fed to
 * PacketMessage directly, or to Session.initmessageUDP, where a finished cmd-127 message shows up
 * as an entry in liping105time. Secrets are checked on both sides: the client appends its
 * idsecret, and the session drops server messages whose secret does not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using socketplugin;
using Xunit;

// The wire codec: myIO's byte order, the client's 51-byte datagram framing (protocol.md §2, §3.1)
// and the parse of server-format messages (§3.2), including the QuickLZ flag path.
public class CodecTests
{
    [Fact]
    public void MyIO_writes_big_endian_with_16bit_length_prefixes()
    {
        Message m = new Message(1);
        myIO.writeInt(0x01020304, m);
        myIO.writeShort(-2, m);
        myIO.writeLong(0x0102030405060708L, m);
        myIO.writeString("AB", m);
        myIO.writeByte(300, m);

        // Trace: 0x01020304 gives 1,2,3,4; -2 as a short gives FF FE; "AB" gives the length 0,2
        // and then two bytes per char; 300 keeps only its low byte, 0x2C (44).
        byte[] expected = { 1, 2, 3, 4, 0xFF, 0xFE, 1, 2, 3, 4, 5, 6, 7, 8, 0, 2, 0, 0x41, 0, 0x42, 0x2C };
        BufferData b = m.getBuffer();
        // The backing array can be longer than what was written, so only getLength() bytes are
        // compared.
        Assert.Equal(expected, b.getData().Take(b.getLength()).ToArray());
    }

    [Fact]
    public void MyIO_reads_back_what_it_wrote()
    {
        Message w = new Message(1);
        myIO.writeInt(int.MinValue, w);
        myIO.writeShort(-1, w);
        myIO.writeLong(-2L, w);
        myIO.writeDouble(Math.PI, w);
        myIO.writeString("Tiến lên", w);
        myIO.writeString(null, w);
        myIO.writeBoolean(true, w);
        myIO.writeChar('ệ', w);
        myIO.write(new byte[] { 9, 8, 7 }, 0, 3, w);
        myIO.writeArrayInt(new[] { 1, -1 }, w);
        myIO.writeArrayByte(new[] { 255, 0 }, w);
        myIO.writeArrayString(new[] { "a", "bc" }, w);
        myIO.writeByte(2, w);

        Message r = new Message(1, w.getBuffer().getData(), -1, 0, 0, false, 0);
        Assert.Equal(int.MinValue, myIO.readInt(r));
        Assert.Equal(-1, myIO.readShort(r));
        Assert.Equal(-2L, myIO.readLong(r));
        Assert.Equal(Math.PI, myIO.readDouble(r));
        Assert.Equal("Tiến lên", myIO.readString(r));
        // A null string written is read back as an empty string.
        Assert.Equal("", myIO.readString(r));
        Assert.True(myIO.readBoolean(r));
        Assert.Equal('ệ', myIO.readChar(r));
        Assert.Equal(new byte[] { 9, 8, 7 }, myIO.readBytes(r));
        Assert.Equal(new[] { 1, -1 }, myIO.readArrayInt(r));
        Assert.Equal(new[] { 255, 0 }, myIO.readArrayByte(r));
        Assert.Equal(new[] { "a", "bc" }, myIO.readArrayString(r));
        Assert.False(myIO.readBoolean(r)); // only the byte 1 reads true
    }

    // Sends m through Session.sendMessageUDP on a loopback socket and returns the datagrams a
    // server would receive, joined by fragment position into the message bytes.
    static byte[] SendAndJoin(Session s, Message m, int ack)
    {
        // Binding to port 0 lets the system pick a free loopback port, and the client socket
        // connects to it.
        using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        using (Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
        {
            client.Connect(server.Client.LocalEndPoint);
            s.UDPSocket = client;
            s.iconnectudp = 2;
            s.sendMessageUDP(m, ack);
            s.iconnectudp = 4;
            // The 5-second timeout turns a missing datagram into a failure instead of a hang.
            server.Client.ReceiveTimeout = 5000;
            List<byte[]> got = new List<byte[]>();
            IPEndPoint from = null;
            // Byte 5 of the first datagram holds the fragment count, so receiving continues until
            // that many datagrams have arrived.
            do { got.Add(server.Receive(ref from)); } while (got.Count < got[0][5]);

            int n = got[0][5];
            byte[][] slices = new byte[n][];
            foreach (byte[] d in got)
            {
                Assert.Equal(51, d.Length);
                Assert.Equal(got[0].Take(4), d.Take(4));             // one message id
                Assert.Equal(n, d[5]);                                // fragment count
                // Byte 6 is the number of bytes used, at most 44. Everything after 7 + used must
                // be zero padding up to 51 (7 + 44).
                Assert.True(d[6] <= 44 && d.Skip(7 + d[6]).All(x => x == 0));
                slices[d[4] - 1] = d.Skip(7).Take(d[6]).ToArray();    // pos is 1-based
            }
            Assert.All(slices.Take(n - 1), sl => Assert.Equal(44, sl.Length));
            return slices.SelectMany(x => x).ToArray();
        }
    }

    /// <summary>
    /// Reads the 4 big-endian bytes starting at position at.
    /// </summary>
    static int Int(byte[] b, int at) { return myIO.bytes2Int(b.Skip(at).Take(4).ToArray()); }

    [Fact]
    public void Client_message_goes_out_in_51_byte_datagrams_with_cmd_flag_ack_len_payload_secret()
    {
        Session s = new Session("127.0.0.1", 1);
        s.idsecret = 77;
        byte[] noise = new byte[100];
        new Random(1).NextBytes(noise);                 // does not compress: sent raw
        Message m = new Message(42);
        myIO.writeInt(12345, m);
        myIO.write(noise, 0, noise.Length, m);

        byte[] par = SendAndJoin(s, m, 1);

        // The joined bytes are laid out as cmd at 0, flag at 1, ack id at 2–5, len at 6–9, then
        // the payload from 10 and the 4-byte secret after it. That gives 10 + len + 4 = 14 + len
        // in total.
        int len = Int(par, 6);
        Assert.Equal(42, par[0]);
        Assert.Equal(0, par[1]);                        // not compressed
        Assert.Equal(0, Int(par, 2));                   // first ack id of the session
        Assert.True(s.lack.ContainsKey(0));             // kept for resending until acked
        Assert.Equal(14 + len, par.Length);
        Assert.Equal(77, Int(par, 10 + len));           // the session secret closes the message
        Message r = new Message(par[0], par.Skip(10).Take(len).ToArray(), -1, 0, 0, false, 0);
        Assert.Equal(12345, myIO.readInt(r));
        Assert.Equal(noise, myIO.readBytes(r));
    }

    [Fact]
    public void Client_compresses_a_repetitive_message_and_QuickLZ_gives_it_back()
    {
        Session s = new Session("127.0.0.1", 1);
        Message m = new Message(8);
        // Forty-eight copies of the int 7 make 192 repeating bytes. The compressed length asserted
        // below must be smaller.
        for (int i = 0; i < 48; i++) myIO.writeInt(7, m);

        byte[] par = SendAndJoin(s, m, 0);

        int len = Int(par, 6);
        Assert.Equal(1, par[1]);                        // compressed
        // With ack 0, the ack id field is -1 and no number is taken for resending.
        Assert.Equal(-1, Int(par, 2));                  // no ack wanted
        Assert.True(len < 48 * 4);
        Message r = new Message(8, QuickLZ.decompress(par.Skip(10).Take(len).ToArray()), -1, 0, 0, false, 0);
        for (int i = 0; i < 48; i++) Assert.Equal(7, myIO.readInt(r));
    }

    // A server-format message (§3.2): cmd, i64 time, flag, i32 ackid, i32 len, payload, [secret].
    static byte[] ServerBytes(byte cmd, byte flag, int ackid, byte[] payload, byte[] tail)
    {
        Message w = new Message(cmd);
        // cmd is written again as a byte because the server format starts with it. The Message's
        // own cmd is not part of its buffer.
        myIO.writeByte(cmd, w);
        myIO.writeLong(1234567890123L, w);
        myIO.writeByte(flag, w);
        myIO.writeInt(ackid, w);
        myIO.writeInt(payload.Length, w);
        BufferData b = w.getBuffer();
        return b.getData().Take(b.getLength()).Concat(payload).Concat(tail).ToArray();
    }

    // Cuts bytes into 44-byte slices the way the datagrams carry them, and joins them again.
    static Message Reassemble(byte[] all)
    {
        // This is a ceiling division: for example, 45 bytes give (45+43)/44 = 2 slices.
        int n = (all.Length + 43) / 44;
        Packet[] slots = new Packet[n];
        PacketMessage pm = new PacketMessage(3, slots);
        // The slots are filled from the last to the first. checkfullpacket must stay false until
        // the first slot is filled too, so arrival order does not matter.
        for (int i = n - 1; i >= 0; i--)
        {
            Assert.False(pm.checkfullpacket());
            slots[i] = new Packet(all.Skip(i * 44).Take(44).ToArray(), i + 1, n);
        }
        Assert.True(pm.checkfullpacket());
        return pm.createMessage();
    }

    static byte[] Payload()
    {
        Message p = new Message(0);
        myIO.writeInt(7, p);
        myIO.writeString("xin chào các bạn, bàn số 12 đã sẵn sàng", p);
        return p.getBuffer().getData();
    }

    [Fact]
    public void Server_message_split_over_packets_is_parsed_with_header_fields_and_secret()
    {
        Message m = Reassemble(ServerBytes(22, 0, 5, Payload(), myIO.int2Bytes(99)));

        Assert.Equal(22, m.getCmd());
        Assert.Equal(1234567890123L, m.timestamp);
        Assert.Equal(5, m.ID);
        // The id 3 given to PacketMessage comes back as IDmessage, apart from the header's ack id
        // of 5.
        Assert.Equal(3, m.IDmessage);
        Assert.True(m.bsecret);
        Assert.Equal(99, m.idsecret);
        Assert.Equal(7, myIO.readInt(m));
        Assert.Equal("xin chào các bạn, bàn số 12 đã sẵn sàng", myIO.readString(m));
    }

    [Fact]
    public void Server_secret_is_read_only_when_exactly_four_bytes_follow_the_payload()
    {
        Message none = Reassemble(ServerBytes(22, 0, -1, Payload(), new byte[0]));
        // Both an empty tail and a five-byte tail leave bsecret false, and the five-byte case
        // leaves idsecret at 0.
        Message odd = Reassemble(ServerBytes(22, 0, -1, Payload(), new byte[] { 0, 0, 0, 9, 1 }));
        Assert.False(none.bsecret);
        Assert.False(odd.bsecret);
        Assert.Equal(0, odd.idsecret);
        Assert.Equal(-1, none.ID);
    }

    [Fact]
    public void Server_payload_with_compress_flag_1_is_decompressed()
    {
        byte[] raw = Payload();
        Message m = Reassemble(ServerBytes(22, 1, -1, QuickLZ.compress(raw, 3), new byte[0]));
        Assert.Equal(raw, m.getBuffer().getData());
    }

    [Fact]
    public void Server_message_with_a_length_past_the_end_is_rejected()
    {
        byte[] bytes = ServerBytes(22, 0, -1, Payload(), new byte[0]);
        // len starts at byte 14 (1 cmd + 8 time + 1 flag + 4 ack id). Setting its high byte to
        // 0x7F makes it far longer than the data, so createMessage returns null.
        bytes[14] = 0x7F;                               // len high byte: far beyond the data
        Assert.Null(Reassemble(bytes));
    }

    // Datagrams as the server sends them (§2): id, pos, count, used, 44-byte slice.
    static List<byte[]> Datagrams(int id, byte[] all)
    {
        int n = (all.Length + 43) / 44;
        List<byte[]> list = new List<byte[]>();
        for (int i = 0; i < n; i++)
        {
            byte[] d = new byte[51];
            myIO.int2Bytes(id).CopyTo(d, 0);
            byte[] slice = all.Skip(i * 44).Take(44).ToArray();
            // Byte 4 is the 1-based position, byte 5 the count and byte 6 the used length. The
            // slice starts at byte 7 and the rest stays zero.
            d[4] = (byte)(i + 1); d[5] = (byte)n; d[6] = (byte)slice.Length;
            slice.CopyTo(d, 7);
            list.Add(d);
        }
        return list;
    }

    static byte[] Ping(byte[] secret)
    {
        Message p = new Message(0);
        // A double and ten ints make the ping payload, which is sent as cmd 127 and is longer than
        // one slice.
        myIO.writeDouble(1000.0, p);
        for (int i = 0; i < 10; i++) myIO.writeInt(i, p);
        return ServerBytes(127, 0, -1, p.getBuffer().getData(), secret);
    }

    [Fact]
    public void Session_joins_datagrams_arriving_out_of_order_and_ignores_other_sizes()
    {
        Session s = new Session("127.0.0.1", 1);
        List<byte[]> d = Datagrams(1, Ping(new byte[0]));
        Assert.Equal(2, d.Count);

        // A 50-byte datagram is ignored, and fragment 2 alone completes nothing. Only adding
        // fragment 1 yields the ping.
        s.initmessageUDP(new byte[50], 50);
        s.initmessageUDP(d[1], 51);
        Assert.Empty(s.liping105time);
        s.initmessageUDP(d[0], 51);

        Assert.Single(s.liping105time);
        Assert.Equal(1234567890123L, s.liping105time[0].ts0);   // the reply's header clock
    }

    [Fact]
    public void Session_drops_a_message_whose_secret_differs_from_the_login_secret()
    {
        Session s = new Session("127.0.0.1", 1);
        s.idsecret = 9;
        // Secret 8 against the session's 9 is dropped. The same ping sent with id 2 and secret 9
        // is accepted.
        foreach (byte[] d in Datagrams(1, Ping(myIO.int2Bytes(8)))) s.initmessageUDP(d, 51);
        Assert.Empty(s.liping105time);
        foreach (byte[] d in Datagrams(2, Ping(myIO.int2Bytes(9)))) s.initmessageUDP(d, 51);
        Assert.Single(s.liping105time);
    }
}
