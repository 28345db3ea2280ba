using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The client's framing on a real socket: a request written by PACKET and NetServer is checked
// byte for byte against the wire format, and an answer written here in that format is read back
// through NetServer and an ANS_ class.
public class PacketLoopbackTest
{
    // A fixed-length string field: n UTF-16LE characters, NUL-padded.
    static byte[] Chars(string s, int n)
    {
        byte[] b = new byte[n * 2];
        Encoding.Unicode.GetBytes(s, 0, s.Length, b, 0);
        return b;
    }

    // Header Mark, CheckSum, size, ptcl, then the body. CheckSum is the 16-bit sum of bytes
    // [4..size), each of its two bytes XOR the mask 0x17.
    internal static byte[] Frame(ushort mark, ushort ptcl, byte[] body)
    {
        byte[] p = new byte[8 + body.Length];
        BitConverter.GetBytes(mark).CopyTo(p, 0);
        BitConverter.GetBytes((ushort)p.Length).CopyTo(p, 4);
        BitConverter.GetBytes(ptcl).CopyTo(p, 6);
        body.CopyTo(p, 8);
        ushort sum = 0;
        for (int i = 4; i < p.Length; ++i)
            sum += p[i];
        p[2] = (byte)((sum & 0xFF) ^ 0x17);
        p[3] = (byte)((sum >> 8) ^ 0x17);
        return p;
    }

    internal static byte[] Body(Action<BinaryWriter> write)
    {
        MemoryStream ms = new MemoryStream();
        write(new BinaryWriter(ms));
        return ms.ToArray();
    }

    // The next packet the receive thread has read, within 5 seconds (null if none came).
    internal static PACKET Receive(NetServer client)
    {
        PACKET packet = null;
        for (int i = 0; i < 500 && packet == null; ++i)
        {
            Thread.Sleep(10);
            packet = client.PopPacket();
        }
        return packet;
    }

    // Runs test with a NetServer connected to a listener on loopback, and the listener's end.
    static void OnLoopback(Action<NetServer, TcpClient> test)
    {
        ST<Util>.inst().IsLogToFile = false;
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        NetServer client = new NetServer();
        try
        {
            Assert.True(client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false, 0));
            test(client, listener.AcceptTcpClient());
        }
        finally
        {
            client.Disconnect();
            listener.Stop();
        }
    }

    [Fact]
    public void GameConnectionRequestAndAnswerCrossLoopback()
    {
        OnLoopback((client, server) =>
        {
            server.ReceiveTimeout = 5000;
            NetworkStream stream = server.GetStream();

            REQ_GAME_CONNECTION req = new REQ_GAME_CONNECTION();
            req.NickName = "PC_1";
            req.ChannelID = 3;
            req.CountryCode = 82;
            req.MemberNo = 1;
            req.LastLoginDate = 20130926140509L;
            req.SendData(ref client);

            byte[] expected = Frame(0xE000, 20001, Body(w =>
            {
                w.Write((byte)0); w.Write(82u); w.Write(Chars("PC_1", 32)); w.Write((ushort)3);
                w.Write(82); w.Write((byte)1); w.Write(1L); w.Write(20130926140509L);
            }));
            byte[] got = new byte[expected.Length];
            for (int n = 0; n < got.Length; )
                n += stream.Read(got, n, got.Length - n);
            Assert.Equal(expected, got);

            byte[] answer = Frame(0xE017, 20002, Body(w =>
            {
                w.Write((byte)1); w.Write((ushort)7); w.Write(Chars("PC_1", 32)); w.Write(20130926140509L);
                w.Write((byte)0); w.Write((byte)0); w.Write((byte)0); w.Write(Chars("", 104));
                w.Write((byte)0); w.Write(Chars("", 104)); w.Write(Chars("http://127.0.0.1/get", 104));
            }));
            stream.Write(answer, 0, answer.Length);

            PACKET packet = Receive(client);
            Assert.NotNull(packet);
            Assert.Equal(20002, packet.ptcl);
            ANS_GAME_CONNECTION ans = new ANS_GAME_CONNECTION(ref packet);
            Assert.Equal(1, ans.AnsCode);
            Assert.Equal(7, ans.UID);
            Assert.Equal("PC_1", ans.NickName);
            Assert.Equal(20130926140509L, ans.LastLoginDate);
            Assert.Null(ans.NoticeURL);
            Assert.Equal("http://127.0.0.1/get", ans.Download_Url);
            server.Close();
        });
    }

    [Fact]
    public void ASendThatFailsOnAConnectionTheServerResetReportsTheDrop()
    {
        OnLoopback((client, server) =>
        {
            server.LingerState = new LingerOption(true, 0);
            server.Close();
            Thread.Sleep(200);

            // 1 KB queued is sent at once, on the caller's thread, while it holds the lock.
            MemoryStream ms = new MemoryStream(new byte[1024]);
            BinaryWriter bw = new BinaryWriter(ms);
            Assert.True(client.FlushSendBuffer(ref ms, ref bw));
            Assert.True(client.IsEventDisconnectServer());
        });
    }
}
