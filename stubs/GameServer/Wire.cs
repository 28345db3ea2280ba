// Stand-in for the wire side of the game's routing and game servers: one client connection, framed
// the way the client's NetServer and PACKET classes frame it (8-byte header: mark, masked checksum,
// size, ptcl; little-endian body; fixed-length UTF-16 strings).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

public class Connection
{
    // NetServer's starting mask. Our first packet (sequence 0) carries it in the low bits of its
    // mark, which is how NetServer.CheckRecvPacket picks the next mask, so it stays the same.
    const byte Mask = 0x17;

    static int s_Count;
    public readonly int Id = ++s_Count;
    public readonly bool IsRout;
    public Member Member;
    TcpClient m_Client;
    NetworkStream m_Stream;
    int m_SendSeq;
    int m_RecvSeq = -1;

    public Connection(TcpClient client, bool isRout)
    {
        m_Client = client;
        m_Stream = client.GetStream();
        IsRout = isRout;
    }

    /// <summary>
    /// Reads one whole packet; null when the client has closed the connection.
    /// </summary>
    public byte[] Read(out ushort ptcl)
    {
        ptcl = 0;
        byte[] head = ReadFully(8);
        if (head == null)
            return null;
        ushort mark = BitConverter.ToUInt16(head, 0);
        ushort sum = BitConverter.ToUInt16(head, 2);
        ushort size = BitConverter.ToUInt16(head, 4);
        ptcl = BitConverter.ToUInt16(head, 6);
        if (size < 8)
            return null;
        byte[] body = ReadFully(size - 8);
        if (body == null)
            return null;

        // The client numbers its packets 0, 1..100, 1..100 (NetServer.ApplyUnionMark).
        m_RecvSeq = m_RecvSeq < 100 ? m_RecvSeq + 1 : 1;
        bool good = (mark & 0xE01F) == NetDefine.STARTMARK && (mark ^ NetDefine.STARTMARK) >> 5 == m_RecvSeq
            && (sum ^ (Mask << 8 | Mask)) == Sum(head, body);
        Log("<-", ptcl, body.Length, good ? "" : " (mark or checksum differs)");
        return body;
    }

    byte[] ReadFully(int n)
    {
        byte[] buf = new byte[n];
        int got = 0;
        try
        {
            while (got < n)
            {
                int r = m_Stream.Read(buf, got, n - got);
                if (r <= 0)
                    return null;
                got += r;
            }
        }
        catch (Exception)
        {
            return null;
        }
        return buf;
    }

    static ushort Sum(byte[] head, byte[] body)
    {
        // The 16-bit sum of the bytes from offset 4 on: size, ptcl and body (NetServer.ApplyCheckSum).
        ushort s = 0;
        for (int i = 4; i < head.Length; i++)
            s += head[i];
        foreach (byte b in body)
            s += b;
        return s;
    }

    public void Send(ushort ptcl, Body body)
    {
        byte[] data = body.ToArray();
        byte[] p = new byte[8 + data.Length];
        BitConverter.GetBytes((ushort)p.Length).CopyTo(p, 4);
        BitConverter.GetBytes(ptcl).CopyTo(p, 6);
        data.CopyTo(p, 8);
        byte[] head = new byte[8];
        Array.Copy(p, head, 8);
        ushort mark = (ushort)(NetDefine.STARTMARK | m_SendSeq << 5 | (m_SendSeq == 0 ? Mask : 0));
        BitConverter.GetBytes(mark).CopyTo(p, 0);
        BitConverter.GetBytes((ushort)(Sum(head, data) ^ (Mask << 8 | Mask))).CopyTo(p, 2);
        m_SendSeq = m_SendSeq < 100 ? m_SendSeq + 1 : 1;
        try
        {
            // One write per packet: the client parses a header from a single read.
            m_Stream.Write(p, 0, p.Length);
        }
        catch (Exception)
        {
            Close();
        }
        Log("->", ptcl, data.Length, "");
    }

    public void Close()
    {
        m_Client.Close();
    }

    void Log(string dir, ushort ptcl, int size, string note)
    {
        string name = ptcl < (ushort)TALTETIA_GAME_PROTOCOL.DEFINE_GAME_PROTOCOL
            ? ((TALTETIA_ROUTING_PROTOCOL)ptcl).ToString() : ((TALTETIA_GAME_PROTOCOL)ptcl).ToString();
        Console.WriteLine("{0:HH:mm:ss.fff} {1}#{2}{3} {4} {5} {6} {7}B{8}", DateTime.Now, IsRout ? "rout" : "game", Id,
            Member == null ? "" : " m" + Member.MemberNo, dir, ptcl, name.Replace("PTCL_", ""), size, note);
    }
}

/// <summary>
/// A packet body written in the client's field encodings, one call per field.
/// </summary>
public class Body
{
    MemoryStream m_Stream = new MemoryStream();
    BinaryWriter m_Writer;

    public Body()
    {
        m_Writer = new BinaryWriter(m_Stream);
    }

    public Body B(int v) { m_Writer.Write((byte)v); return this; }
    public Body U16(int v) { m_Writer.Write((ushort)v); return this; }
    public Body U32(long v) { m_Writer.Write((uint)v); return this; }
    public Body I32(int v) { m_Writer.Write(v); return this; }
    public Body I64(long v) { m_Writer.Write(v); return this; }
    public Body Bytes(byte[] v) { m_Writer.Write(v); return this; }

    /// <summary>
    /// A string of n characters: 2n bytes of UTF-16LE, zero-padded, with a final NUL kept.
    /// </summary>
    public Body Str(string s, int n)
    {
        byte[] b = new byte[2 * n];
        byte[] text = Encoding.Unicode.GetBytes(s ?? string.Empty);
        Array.Copy(text, b, Math.Min(text.Length, 2 * n - 2));
        return Bytes(b);
    }

    public byte[] ToArray()
    {
        return m_Stream.ToArray();
    }

    public static string ReadStr(BinaryReader r, int n)
    {
        string s = Encoding.Unicode.GetString(r.ReadBytes(2 * n));
        int end = s.IndexOf('\0');
        return end < 0 ? s : s.Substring(0, end);
    }
}
