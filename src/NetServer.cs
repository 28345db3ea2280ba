/*
 * Runs one TCP session with a server and frames packets both ways. Connect opens the socket and
 * starts a send thread and a receive thread. FlushSendBuffer queues requests into a shared
 * 32768-byte buffer and writes the batch at once when it reaches 1024 bytes; smaller batches wait
 * for the send thread's next 1 ms pass. The receive thread reads an 8-byte header and the body it
 * announces, runs CheckRecvPacket and queues the packet for PopPacket. The send buffer, its byte
 * count and the receive queue are used under the single _Mutex, and Disconnect stops both threads
 * before closing the stream and the client.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

using Network;


public class NetServer
{
    /// <summary>
    /// XOR byte applied to each byte of the checksum on send and on receive. It starts at 0x17, and
    /// SetNextMask replaces it when a received packet carries sequence 0.
    /// </summary>
    private byte m_bMask;
    private ushort m_bSendSequenceNum;  // 보낸 패킷 번호
    /// <summary>
    /// Sequence expected on the next received packet. Starting at -1 makes the first check expect
    /// 0, and after 100 it wraps to 1.
    /// </summary>
    private short m_sRecvSequenceNum;
    /// <summary>
    /// It cycles from 0 to 19 over the 20 bytes of NetDefine.Key.
    /// </summary>
    private byte m_bKeyIndex;           // 일치연산으로 MASK화 할 배열의 인덱스 값
    private byte[] m_btSendBuffer;
    /// <summary>
    /// Bytes queued in m_btSendBuffer but not yet written. It drops to 0 only after a successful
    /// Write of the whole batch.
    /// </summary>
    private uint m_uSaveSendBytes;
    private TcpClient m_TcpClient;
    private NetworkStream m_ClientNetStream;
    private Queue<PACKET> m_RecvQueue;
    /// <summary>
    /// One lock for the send buffer, its count and the receive queue. A Mutex must be released by
    /// the thread that took it, so each Lock is paired with an UnLock on the same thread.
    /// </summary>
    public Mutex _Mutex = new Mutex();
    private System.Threading.Thread m_SendThread;  // 서버에 send 하는 스레드
    private System.Threading.Thread m_RecvThread;  // 서버에서 받는 Recv Thread
    /// <summary>
    /// Checked at the top of each pass by both thread loops; Disconnect sets it.
    /// </summary>
    private bool m_bThreadStop;
    /// <summary>
    /// Each thread sets its own exit flag as its last step, so Disconnect can tell that it has left
    /// its loop.
    /// </summary>
    private bool m_bSendThreadExit;
    private bool m_bRecvThreadExit;

    private bool m_bEventDisconnectServer = false;  // EventDisconnect가 발생 할때
    public string m_strName;


    /// <summary>
    /// Written by the connect callback, which can run on another thread, and read by MakeConnect
    /// after its wait.
    /// </summary>
    bool m_bConnectSucc;

    /// <summary>
    /// Nothing is opened here. Until Connect allocates m_btSendBuffer, FlushSendBuffer returns
    /// false and requests are dropped.
    /// </summary>
    public  NetServer()
    {
        m_bThreadStop = false;										// Thread 종료
        m_bMask = 0x17;												// 00010111
        m_bSendSequenceNum = 0;										//Mark 에 사용되는 패킷번호
        m_sRecvSequenceNum = -1;
        m_bKeyIndex = 0;											//KeyValue의 Index
        m_btSendBuffer = null;
        m_uSaveSendBytes = 0;
        m_TcpClient = null;
        m_ClientNetStream = null;
        m_RecvQueue = new Queue<PACKET>();

        m_RecvThread = null;
        m_SendThread = null;

        m_bEventDisconnectServer = false;
    }

    public bool IsEventDisconnectServer()
    {
        return m_bEventDisconnectServer;
    }
    /// <summary>
    /// _caller is a numeric tag for the call site and is only logged.
    /// </summary>
    public void SetEventDisconnectServer(bool _flag, byte _caller)
    {
        m_bEventDisconnectServer = _flag;
        Util.inst().Log("@@@@ SetEventDisconnectServer Flag:" + _flag + ", Caller " + _caller);
    }


    ~NetServer()
    {
        Disconnect();
    }
    /// <summary>
    /// Callback for BeginConnect. Success is reported when the TcpClient passed as state still has
    /// a socket; an exception leaves the flag false.
    /// </summary>
    private void ConnectToServerRes(IAsyncResult _Asyncresult)
    {
        Util.inst().Log("PingToserverRes()");
        m_bConnectSucc = false;
        try
        {
            TcpClient TC = _Asyncresult.AsyncState as TcpClient;
            if (TC.Client != null)
            {
                m_bConnectSucc = true;
            }
        }
        catch (Exception _e)
        {
            Util.inst().Log("ConnectToServerRes Res catch : " + _e.Message);
        }
        Util.inst().Log("Ping end ---------------- " + m_bConnectSucc);
    }
    /// <summary>
    /// Each call replaces m_TcpClient with a new client and starts an asynchronous connect. It
    /// returns false if starting the connect throws, or if the callback has not reported success by
    /// the end of the wait.
    /// </summary>
    public bool MakeConnect(string strIp, int nPort)
    {
        Util.inst().Log("MakeConnect " + strIp + ",Port : " + nPort);
        m_bConnectSucc = false;
        m_TcpClient = new TcpClient();
        ManualResetEvent ResetEvent = new ManualResetEvent(false);
        ResetEvent.Reset();
        System.Threading.Thread.Sleep(1);

        try
        {
            IAsyncResult pResult = m_TcpClient.BeginConnect(strIp, nPort, new AsyncCallback(this.ConnectToServerRes), m_TcpClient);
            Util.inst().Log("MakeConnect pResult : " + pResult + "\nAsyncState:" + pResult.AsyncState + "\nAsyncWaitHandle:" + pResult.AsyncWaitHandle + "\nIsCompleted:" + pResult.IsCompleted + "\nLingerState " + m_TcpClient.LingerState);
        }
        catch(System.Exception _e)
        {
            Util.inst().Log("MakeConnect EX : " + _e.ToString());
            return false;
        }
        // ResetEvent is local and nothing else signals it, so this always waits the full 1500 ms
        // and then reads whatever the callback has stored.
        ResetEvent.WaitOne(1500, false);
        Util.inst().Log("WaitOne : " + m_bConnectSucc);
        ResetEvent.Set();
        return m_bConnectSucc;
    }
    /// <summary>
    /// Holds the mutex for the whole attempt, so the two new threads block in Lock until UnLock(3).
    /// _IsRout and _NameIndex only go into the thread names.
    /// </summary>
    public bool Connect(string server, int serverPort, bool _IsRout, int _NameIndex)
    {
        Lock(1);
        
        SetEventDisconnectServer(false,1);
        if (!MakeConnect(server, serverPort))
        {
            Util.inst().Log("MakeConnect return false");
            UnLock(1);
            return false;
        }

        Util.inst().Log(" (((((((((((( Connect : " + server + " : " + serverPort);

        try
        {
            // With 5-second timeouts, a stalled Write or Read throws instead of blocking, and the
            // threads treat that as a disconnect.
            m_TcpClient.SendTimeout = 5000;                     // Send Method 5초 지났을때 예외 발생
            m_TcpClient.SendBufferSize = 32768;					// Buffer ByteSize
            m_TcpClient.ReceiveTimeout = 5000;
            m_TcpClient.ReceiveBufferSize = 32768;

            m_ClientNetStream = m_TcpClient.GetStream();
            
            m_bThreadStop = false;
            m_bRecvThreadExit = false;
            m_bSendThreadExit = false;

            m_btSendBuffer = new byte[NetDefine.SEND_BUFFER_SIZE];
            m_SendThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.SendThread));
            m_SendThread.Name = "Send IsRout : " + _IsRout + ", Index :" + _NameIndex;
            m_SendThread.Start();

            m_RecvThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.RecvThread));
            m_RecvThread.Name = "Recv IsRout : " + _IsRout + ", Index :" + _NameIndex;
            m_RecvThread.Start();
        }
        catch (Exception e)
        {
            Util.inst().Log("서버와 연결하지 못햇습니다" + e.ToString());
            UnLock(2);
            return false;
        }

        UnLock(3);
        return true;
    }
    /// <summary>
    /// Returns true only when the client and stream exist and the client reports Connected. Each
    /// failed check sets the disconnect flag with its own caller code. Connected reflects the last
    /// socket operation, so a dropped peer may show up only after a read or write fails.
    /// </summary>
    public bool IsConnected()
    {
        try
        {
            if (m_TcpClient == null)
            {
                SetEventDisconnectServer(true, 3);
                return false;
            }
            if (m_ClientNetStream == null)
            {
                SetEventDisconnectServer(true, 4);
                return false;
            }
            if (m_TcpClient == null)
            {
                SetEventDisconnectServer(true, 5);
                return false;
            }
            if (m_TcpClient.Connected == false)
            {
                SetEventDisconnectServer(true, 6);
                return false;
            }
            if (m_ClientNetStream == null)
            {
                SetEventDisconnectServer(true, 7);
                return false;
            }
        }
        catch (Exception e)
        {
            Util.inst().Log("IsConnected Exception : " + e.ToString());
            SetEventDisconnectServer(true, 8);
            return false;
        }
        
        return true;
    }
    /// <summary>
    /// Clears the disconnect flag and sets the stop flag. It gives each thread up to ten short
    /// sleeps to leave its loop, then aborts and joins it anyway, and finally closes the stream and
    /// then the client. It does not take the mutex.
    /// </summary>
    public void Disconnect()
    {
        Util.inst().Log("Disconnect ======================================  BEGIN  ");
	    SetEventDisconnectServer(false, 10);

	    try						
	    {
		    m_bThreadStop = true;

        	if( m_SendThread != null )
        	{
		        // Sleep(1) can last longer than 1 ms, so this is a short grace period, not an
		        // exact 10 ms.
		        for (int i = 0; i < 10; i++)
		        {
			        if(m_bSendThreadExit)
			        {
				        Util.inst().Log(m_bThreadStop + " , " + m_SendThread.ThreadState + "," + m_bSendThreadExit + "  쓰레드    " + i);
				        break;
			        }
			        System.Threading.Thread.Sleep(1);
		        }

                try {
                    // Abort runs even if the thread has already left its loop; any exception is
                    // only logged.
                    m_SendThread.Abort();
                    m_SendThread.Join();
                }
                catch(Exception e)
                {
                    Util.inst().Log("m_SendThread Abort: " + e.ToString());
                }
                m_SendThread = null;
            }
        	if( m_RecvThread != null )
        	{
		        m_bThreadStop = true;
		
		        for (int i = 0; i < 10; i++)
		        {
			        if(m_bRecvThreadExit)
			        {
				        Util.inst().Log(m_bThreadStop + " , " + m_RecvThread.ThreadState + "," + m_bRecvThreadExit + "  쓰레드    " + i);
				        break;
			        }
			        System.Threading.Thread.Sleep(1);
		        }
                try
                {
                    m_RecvThread.Abort();
                    m_RecvThread.Join();
                }
                catch (Exception e)
                {
                    Util.inst().Log("m_RecvThread Abort: " + e.ToString());
                }
                m_RecvThread = null;
        	}

            if( m_ClientNetStream != null )
            {
		        m_ClientNetStream.Close();
		        m_ClientNetStream = null;
	        }
        	if( m_TcpClient != null)
        	{
                m_TcpClient.Close();
		        m_TcpClient = null;
	        }
        }
	    catch (System.Exception e)
	    {
	    	Util.inst().Log("Disconnect :  fail : " + e.ToString());
	    }

	    Util.inst().Log("Disconnect   END ===============================");
    }

    /// <summary>
    /// Appends one finished request to the shared send buffer under the mutex. It returns false
    /// before the first Connect has allocated the buffer, or when the request would overflow
    /// SEND_BUFFER_SIZE.
    /// </summary>
    public bool FlushSendBuffer(ref System.IO.MemoryStream ms, ref System.IO.BinaryWriter bw)
    {
        // Callers on any thread share this mutex with the send thread, so an append never overlaps
        // a write.
        Lock(4);

        if( m_btSendBuffer != null)
        {
            // MakePacketMark writes its 4 bytes over the header's placeholders, so the stream keeps
            // its length. For a 12-byte request with 100 bytes already queued, it is 112, and the
            // copy below moves 12 bytes.
            uint sendBufferSize = (uint)ms.Length + m_uSaveSendBytes;
        	
        	// A request that would push the batch past 32768 bytes is refused and dropped, not
        	// split.
        	if(sendBufferSize > NetDefine.SEND_BUFFER_SIZE || sendBufferSize <= 0 )
            {
                 UnLock(11);
            	return false;
        	}

            MakePacketMark(ref ms, ref bw, (int)ms.Length);  // Mark
        	
        	// Save a packet
        	Buffer.BlockCopy(ms.ToArray(), 0, m_btSendBuffer, (int)m_uSaveSendBytes, (int)ms.Length);

            m_uSaveSendBytes = sendBufferSize;
            // At 1024 bytes the batch is written here on the caller's thread; smaller batches wait
            // for SendThread.
            if (m_uSaveSendBytes >= 1024)
            {
                SendData();
            }
             UnLock(12);
            return true;
        }
        UnLock(13);
        return false;
    }
    /// <summary>
    /// Writes the whole batch in one call, and both callers hold the mutex. It returns false when
    /// nothing is queued, when not connected, when the count is 32768 or more, or when the write
    /// throws; in these cases the bytes stay queued. If the stream cannot write, it returns true
    /// and keeps the bytes.
    /// </summary>
    public bool SendData()
    {
        if((m_uSaveSendBytes <= 0) || (!IsConnected()) )
    		return false;

        if (m_uSaveSendBytes >= NetDefine.SEND_BUFFER_SIZE)
        {
            return false;
        }

        try
        {
            if (m_ClientNetStream.CanWrite)
            {
                try
                {
                    m_ClientNetStream.Flush();	
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    Util.inst().Log(e.ErrorCode + "  :  " + e.ToString());
                    SetEventDisconnectServer(true, 20);
                    return false;
                }

                try
                {
                    m_ClientNetStream.Write(m_btSendBuffer, 0, (int)m_uSaveSendBytes);
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    Util.inst().Log(e.ErrorCode + "  :  " + e.ToString());
                    SetEventDisconnectServer(true, 21);
                    return false;
                }
                catch (System.IO.IOException e)
                {
                    Util.inst().Log(e.ToString());
                    SetEventDisconnectServer(true, 21);
                    return false;
                }

                // Reset only after Write returns, so the next append starts at offset 0.
                m_uSaveSendBytes = 0;
            }

        }
        catch (System.Net.Sockets.SocketException e)
        {
            Util.inst().Log(e.ErrorCode + "  :  " + e.ToString());
            SetEventDisconnectServer(true, 22);
        }
        return true;
    }
    /// <summary>
    /// Each pass takes the mutex, stops when the connection is gone, writes any queued batch,
    /// releases the mutex and sleeps 1 ms. bLocked records whether the mutex is held, so the abort
    /// path can release it.
    /// </summary>
    public void SendThread()
    {
        bool bLocked = false;
        try
        {
            while (!m_bThreadStop)
            {
                Lock(5);
                bLocked = true;
                
                if(!IsConnected())
                {
                    UnLock(14);
                    bLocked = false;
                    break;
                }

                if (m_uSaveSendBytes > 0)
                {
                    try
                    {
                        SendData();
                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        Util.inst().Log(e.ErrorCode + "  :  " + e.ToString());
                        SetEventDisconnectServer(true, 52);
                    }
                }
                UnLock(15);
                bLocked = false;

                try
                {
                    System.Threading.Thread.Sleep(1);
                }
                catch(Exception e)
                {
                    Util.inst().Log("ThreadInterruptedException  :  " + e.ToString());
                }
            }
        }
        catch (ThreadAbortException e)
        {
            Util.inst().Log(m_SendThread.Name + "] ThreadAbortException " + e.ToString());
        }
        // An abort between Lock and UnLock lands here with the mutex still held. Releasing it
        // keeps the other threads from waiting on a thread that has ended.
        if (bLocked)
        {
            UnLock(150);
        }
        Util.inst().Log("Send 쓰레드 종료");
        m_bSendThreadExit = true;
    }
    /// <summary>
    /// Takes the checksum from the bytes already in the stream, then writes a 2-byte mark and a
    /// 2-byte masked checksum at the stream's current position, the start where WriteEnd left it.
    /// </summary>
    public void MakePacketMark(ref System.IO.MemoryStream  ms, ref System.IO.BinaryWriter bw, int size)
    {
        // The checksum is taken over a copy of the stream, so the length and protocol written by
        // WriteBegin and WriteEnd are included.
        byte[] aPacket = ms.ToArray();
        
        ushort Unionmark = (ushort)ApplyUnionMark();
        ushort MASK = ApplyCheckSum(aPacket, size);
        ApplyMask(ref MASK);

        bw.Write(Unionmark);
        bw.Write(MASK);
    }
    /// <summary>
    /// The mark is 0xE000 + sequence × 32 + the current key byte; for example, sequence 3 gives
    /// 0xE060 plus that byte. The key index then advances from 0 to 19 and wraps. The sequence
    /// advances from 0 to 100 and wraps to 1, so only the first packet this object sends uses 0.
    /// </summary>
    public ushort ApplyUnionMark()
    {
        ushort m_UnionMark = (ushort)0xE000;
        m_UnionMark += (ushort)(m_bSendSequenceNum << 5);
        m_UnionMark += NetDefine.Key[m_bKeyIndex];

        if (m_bKeyIndex < 19) m_bKeyIndex++;
        else m_bKeyIndex = 0;

        if (m_bSendSequenceNum < 100) m_bSendSequenceNum++;
        else m_bSendSequenceNum = 1;
        return m_UnionMark;
    }
    /// <summary>
    /// Sums bytes 4 up to size − 1 (length, protocol and body) into a ushort that wraps at 65536.
    /// For the 9-byte REQ_ENTRANCE_INFO with page 0: length bytes 9 and 0, protocol 10004 as bytes
    /// 20 and 39, and page 0, giving 68.
    /// </summary>
    public ushort ApplyCheckSum(byte[] packet, int size)
    {
        ushort CheckSum = 0;
        // 헤더를 제외한 데이타의 CheckSum 값을 얻어낸다.
        for (int i = 4; i < size; ++i)
        {
            CheckSum += (ushort)packet[i];
        }
        return CheckSum;
    }
    /// <summary>
    /// XORs both bytes with m_bMask. With the initial 0x17, checksum 0x0044 becomes 0x1753, and
    /// applying the mask again restores 0x0044.
    /// </summary>
    public void ApplyMask(ref ushort uCheckSum)
    {
        byte[] aCheckSum = BitConverter.GetBytes(uCheckSum);

        for (int i = 0; i < aCheckSum.Length; ++i)
            aCheckSum[i] ^= m_bMask;

        uCheckSum = BitConverter.ToUInt16(aCheckSum, 0);
    }
    /// <summary>
    /// Each pass sleeps 1 ms and leaves when the connection is gone. If the socket has bytes, it
    /// holds the mutex while it reads one whole packet: the 8-byte header, then the rest up to the
    /// announced size. Any read error, closed read or bad size sets the disconnect flag and ends
    /// the thread, and sends wait while a packet is being read.
    /// </summary>
    public void RecvThread()
    {
        byte[] aBuf = null;
        aBuf = new byte[NetDefine.SEND_BUFFER_SIZE];
        bool bLocked = false;
        try
        {
            while (!m_bThreadStop )
            {
                System.Threading.Thread.Sleep(1);
                // Send에서도 동일
                if (!IsConnected())		// 소켓이 Connect가 되어있지 않으면
                {
                    break;
                }

                Lock(6);
                bLocked = true;
                // Checking Available first keeps an idle pass from blocking in Read with the mutex
                // held.
                if (m_TcpClient.Available <= 0)
                {
                    UnLock(16);
                    bLocked = false;
                }
                else
                {
                    int nBytes = 0;
                    int nTotalBytes = 0;
                    try
                    {
                        // A single Read may return fewer than 8 header bytes. The rest are read
                        // below before the header is parsed.
                        nBytes = m_ClientNetStream.Read(aBuf, 0, (int)NetDefine.PACKET_HEADER_SIZE);
                        nTotalBytes += nBytes;
                    }
                    catch (Exception e)
                    {
                        Util.inst().Log("connection closed" + e.ToString());
                        SetEventDisconnectServer(true, 30);
                        UnLock(17);
                        bLocked = false;
                        break;						// 연결 불량 접속률 Out
                    }
                    if (nTotalBytes <= 0)
                    {
                        Util.inst().Log("connection closed nTotalBytes <= 0");
                        SetEventDisconnectServer(true, 31);
                        UnLock(18);
                        bLocked = false;
                        break;						// 연결 불량 유휴 커넥션에 대한 접속률 Out		
                    }

                    // 앞서 받았던 헤드데이터 분석 : SIZE와 PTCL을 받았음
                    try
                    {
                        while (nTotalBytes < (int)NetDefine.PACKET_HEADER_SIZE)
                        {
                            nBytes = m_ClientNetStream.Read(aBuf, nTotalBytes, (int)NetDefine.PACKET_HEADER_SIZE - nTotalBytes);
                            if (nBytes <= 0)
                            {
                                throw new IOException("connection closed while reading packet header");
                            }
                            nTotalBytes += nBytes;
                        }
                        // The header holds four little-endian ushorts: mark, checksum, total size
                        // including the header, and protocol.
                        MemoryStream  msHeader = new System.IO.MemoryStream (aBuf);
                        PACKET HeaderPacket = new PACKET(msHeader);
                        msHeader.Close();
                        // The size must lie between 8 and the 32768-byte buffer length; anything
                        // else ends the connection.
                        if (HeaderPacket.size < NetDefine.PACKET_HEADER_SIZE || HeaderPacket.size > aBuf.Length)
                        {
                            throw new InvalidDataException("invalid packet size : " + HeaderPacket.size);
                        }
                        while (HeaderPacket.size > nTotalBytes)
                        {
                            nBytes = m_ClientNetStream.Read(aBuf, nTotalBytes, HeaderPacket.size - nTotalBytes);
                            if (nBytes <= 0)
                            {
                                throw new IOException("connection closed while reading packet body");
                            }
                            nTotalBytes += nBytes;
                        }
                        // CheckRecvPacket also unmasks HeaderPacket.CheckSum, may replace m_bMask
                        // and advances the expected sequence.
                        CheckRecvPacket(aBuf, HeaderPacket);
                        // Only the body is kept; an 811-byte ANS_ENTRANCE_INFO gives its reader
                        // 803 bytes.
                        uint nPacketBufLen = HeaderPacket.size - NetDefine.PACKET_HEADER_SIZE;
                        HeaderPacket.byteBuffer = new byte[nPacketBufLen];
                        System.Buffer.BlockCopy(aBuf, (int)NetDefine.PACKET_HEADER_SIZE, HeaderPacket.byteBuffer, 0, (int)nPacketBufLen);

                        PushPacket(ref HeaderPacket);

                    }
                    catch (Exception e)
                    {
                        Util.inst().Log("connection closed" + e.ToString());
                        SetEventDisconnectServer(true, 40);
                        UnLock(17);
                        bLocked = false;
                        break;						// 연결 불량 접속률 Out
                    }
                    UnLock(19);
                    bLocked = false;
                }
            }
        }
        catch (ThreadAbortException e)
        {
            Util.inst().Log(m_RecvThread.Name + "] ThreadAbortException " + e.ToString());
        }
        if (bLocked)
        {
            UnLock(190);
        }
        Util.inst().Log("Recv 쓰레드 종료");
        m_bRecvThreadExit = true;
    }
    /// <summary>
    /// Blocks until the mutex is free and only logs an exception. An AbandonedMutexException still
    /// hands the mutex to this thread, so the caller goes on holding it.
    /// </summary>
    void Lock(int nCaller)
    {
        try
        {
            _Mutex.WaitOne();
        }
        catch(Exception e)
        {
            Util.inst().Log(nCaller + "] Lock Exception : " + e.ToString());
        }
    }
    /// <summary>
    /// Releasing a mutex this thread does not own throws, and that is only logged.
    /// </summary>
    void UnLock(int nCaller)
    {        
        try
        {
            _Mutex.ReleaseMutex();
        }
        catch (Exception e)
        {
            Util.inst().Log(nCaller + "] UnLock Exception : " + e.ToString());
        }
    }
    /// <summary>
    /// Returns the oldest received packet, or null when the queue is empty.
    /// </summary>
    public PACKET PopPacket()
    {
        Lock(8);

        if (m_RecvQueue.Count <= 0)
        {
            UnLock(20);
            return null;
        }

        PACKET pPacket = new PACKET();
        pPacket = m_RecvQueue.Dequeue();
        UnLock(21);
        return pPacket;
    }

    /// <summary>
    /// Reads Count without the mutex, so the answer can change as soon as the receive thread
    /// pushes.
    /// </summary>
    public bool IsRecvQueueEmpty()
    {
        if (m_RecvQueue.Count <= 0)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Runs on the receive thread with the mutex held. Protocol 20153 goes to KeepAliver.Receive
    /// and is not queued. Every other packet is queued, and in multi mode protocol 20002 first
    /// calls MultiReConnector.Off. It always returns true.
    /// </summary>
    public bool PushPacket(ref PACKET _ReceivedPacket)
    {
        ushort PTCL = _ReceivedPacket.ptcl;
        Util.inst().__Packet_Log(PTCL, false);

        switch (PTCL)
        {
            case 20153:
                {
                    KeepAliver.Receive();

                    break;
                }
            default:
                {

                    if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
                    {
                        if (PTCL == 20002)
                        {
                            MultiReConnector.Off();
                        }
                    }

                    m_RecvQueue.Enqueue(_ReceivedPacket);
                    break;
                }
        }
        return true;
    }
    /// <summary>
    /// Checks run in this order: size at least 8, then the top three mark bits equal to 0xE000. For
    /// sequence 0, the low five mark bits then become the new mask. After that the checksum is
    /// unmasked, the expected sequence is advanced and compared, and last the checksum is
    /// recomputed. The sequence counter advances even when the checksum later fails.
    /// </summary>
    public bool CheckRecvPacket(byte[] buffer, PACKET pPacket)
    {
        if (pPacket.size < NetDefine.PACKET_HEADER_SIZE)
            return false;

        if (pPacket.GetMark() != NetDefine.STARTMARK)
        {
            return false;
        }

        if(pPacket.GetSequenceNum() == 0)
        {
            // Shifting left 11 into a ushort and back right 11 keeps the low five bits, so mark
            // 0xE00A sets the mask to 0x0A.
            SetNextMask((byte)((ushort)(pPacket.Mark << 11) >> 11));
        }

        ApplyMask(ref pPacket.CheckSum);
        if (!CheckSequenceNum((byte)pPacket.GetSequenceNum()))
            return false;

        if (!CheckCheckSum(buffer, (int)pPacket.size, pPacket.CheckSum))
            return false;

        return true;
    }
    /// <summary>
    /// The new mask also applies to later outgoing checksums, since ApplyMask uses the same field.
    /// </summary>
    public void SetNextMask(byte MaskKey)
    {
        m_bMask = MaskKey;
    }
    /// <summary>
    /// The counter advances before the comparison, so the first call expects 0 and later calls
    /// expect 1 to 100, then 1 again. A mismatch still consumes the step.
    /// </summary>
    public bool CheckSequenceNum(byte Num)
    {
        if (m_sRecvSequenceNum < 100)
            m_sRecvSequenceNum++;
        else
            m_sRecvSequenceNum = 1;

        if (m_sRecvSequenceNum == Num) return true;
        else
            return false;
    }
    /// <summary>
    /// Same byte sum as ApplyCheckSum, compared with the header value that CheckRecvPacket has
    /// already unmasked.
    /// </summary>
    public bool CheckCheckSum(byte[] packet, int size, int mCheckSum)
    {
        ushort CheckSum = 0;
        // 헤더를 제외한 데이타의 CheckSum 값을 얻어낸다.

        for (int i = 4; i < size; ++i)
        {
            CheckSum += (ushort)packet[i];
        }
        return (mCheckSum == CheckSum) ? true : false;
    }
}
