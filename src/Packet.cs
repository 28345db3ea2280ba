//PACKET Class Role
// 1) Packet class represents base class of packets.
// 2) It has several methods to read data from BYTE array
// 3) Also, it has several methods to write data to the BYTE array
// - Increment numer (X) of Calling "ReadData" method is equal to
// reading numer(X) of 'data' from the BYTE array sequently.
// [Attention!!]
// - Caller have to handle any exception --(out of range)--
// - Caller method have to return appropriate value


using System.IO;
using Network;

public class PACKET
{
    public ushort Mark;
    public ushort CheckSum;
    public ushort size;
    public ushort ptcl;
    public byte[] byteBuffer;
    System.IO.MemoryStream ms;
    protected BinaryReader br;
    System.IO.BinaryWriter bw;

    public PACKET()                     		// Packet Class constructor
    {
        size = 0;
    }
    /// <summary>
    /// Reads the 8-byte header in wire order. Closing the reader also closes the stream that was
    /// passed in.
    /// </summary>
    public PACKET(System.IO.MemoryStream ms)
    {
        BinaryReader br = new BinaryReader(ms);
        Mark = br.ReadUInt16();
        CheckSum = br.ReadUInt16();
        size = br.ReadUInt16();
        ptcl = br.ReadUInt16();
        br.Close();
    }
    public ushort GetMark()
    {
        return (ushort)(Mark & 0xE000);
    }
    public ushort GetSequenceNum()
    {
        // XOR removes the 0xE000 start bits, and the shift drops the 5 low key/mask bits. Example:
        // 0xE060 gives 3.
        int nSequenceNum = (Mark ^ 0xE000) >> 5;
        return (ushort)nSequenceNum;
    }
    public ushort GetCheckSum()
    {
        return CheckSum;
    }
    public ushort GetSize()
    {
        return size;
    }
    public ushort GetPtcl()
    { 
        return ptcl;
    }
    /// <summary>
    /// Writes zero placeholders for mark, checksum and size, followed by ptcl. WriteEnd fills in
    /// the size later.
    /// </summary>
    public void WriteBegin(ref System.IO.BinaryWriter bw)
    {
        bw.Write((ushort)(0));
        bw.Write((ushort)(0));
        bw.Write((ushort)0);
        bw.Write(ptcl);
    }
    /// <summary>
    /// Rewrites the first 4 bytes as zero, then stores the total length at offset 4 and moves back
    /// to the start, where MakePacketMark then writes the mark and checksum over the zeros.
    /// </summary>
    public void WriteEnd(ref BinaryWriter bw, ushort Length)
    {
        bw.Seek(0, System.IO.SeekOrigin.Begin);
        bw.Write((ushort)(0));
        bw.Write((ushort)(0));
        bw.Write(Length);
        bw.Seek(0, System.IO.SeekOrigin.Begin);
    }

    // used in ANS Constructor
    protected void Initialize_ANS(ref PACKET data)
    {        
        ms = new System.IO.MemoryStream(data.byteBuffer);
        br = new System.IO.BinaryReader(ms);
        ptcl = data.ptcl;
    }
    protected void Release_ANS()
    {
        br.Close();
        ms.Close();
    }
    // used in Req
    protected void Initialize_REQ()
    {        
        ms = new MemoryStream();
        bw = new BinaryWriter(ms);
        WriteBegin(ref bw);
    }
    /// <summary>
    /// The length passed to WriteEnd is the whole packet, with the 4 bytes of mark and checksum. A
    /// null manager skips the send and also leaves the streams open.
    /// </summary>
    protected void Release_REQ(ref NetServer pNetMgr) 
    {
        if (pNetMgr == null)
            return;
        Util.inst().__Packet_Log(ptcl, true);
        WriteEnd(ref bw, (ushort)ms.Length);
        pNetMgr.FlushSendBuffer(ref ms, ref bw);
        bw.Close();
        ms.Close();
    }
    protected void GetData(ref byte _data)
    {
        _data = br.ReadByte();
    }
    protected void GetData(ref ushort _data)
    {
        _data = (ushort)br.ReadInt16();
    }
    protected void GetData(ref uint _data)
    {
        _data = (uint)br.ReadInt32();
    }
    protected void GetData(ref long _data)
    {
        _data = br.ReadInt64();
    }
    protected void GetData(ref int _data)
    {
        _data = br.ReadInt32();
    }
    /// <summary>
    /// _size is a count of characters, so 2 bytes are read per character.
    /// </summary>
    protected void GetData(ref string _data, int _size)
    {
        byte[] data = br.ReadBytes(_size * 2);
        _data = NetUtil.ByteArrayToStringUniCode(data);
    }
    protected void GetData(ref bool _data)
    {
        _data = br.ReadBoolean();
    }
    protected void GetData(ref double _data)
    {
        _data = br.ReadDouble();
    }
    protected void SetData(ref byte _data)
    {
        bw.Write(_data);
    }
    protected void SetData(ref ushort _data)
    {
        bw.Write(_data);
    }
    protected void SetData(ref uint _data)
    {
        bw.Write(_data);
    }
    protected void SetData(ref int _data)
    {
        bw.Write(_data);
    }
    protected void SetData(ref long _data)
    {
        bw.Write(_data);
    }
    protected void SetData(ref string _data, int nCharCount)
    {
        byte[] byData = NetUtil.StringToByteArrayUniCode(_data, nCharCount * 2);
        bw.Write(byData);
    }
    protected void SetData(ref double _data)
    {
        bw.Write(_data);
    }
    
    public virtual void Process()
    {
    }
}

class P2P_PACKET : PACKET
{
    public int UID;
    public P2P_PACKET()
    {
        UID = 0;
    }
    ushort GetUID()
    {
        return (ushort)UID;
    }
}
