/*
 * Keeps two NetServer connections, a route server and a game server, each with its own state
 * value, and hands received packets one per call to virtual handlers that subclasses can override.
 * Connecting first tears down any earlier server and sleeps 100 ms, then creates and connects a
 * new one; any exception or false result leaves the state at disconnect. Route-server polling
 * checks the socket and queue before popping, and CheckRoutServerConnection drops the server after
 * a disconnect event. Game-server liveness is read from KeepAliveEventor.IsOn instead. A bool
 * table indexed by protocol number stores per-protocol lock flags.
 */
using System;
using System.Net.Sockets;
using System.Threading;

public class WaitPacketData
{
    /// <summary>
    /// Pairs a protocol number with its send time.
    /// </summary>
    public DateTime SendTime;
    public ushort ptcl;
};

public class NetManager
{
    public bool[] m_PacketLock;
    public NetServer m_pRoutServer;
    public NetServer m_pGameServer;

    public enumServerConnectState m_eConnectStateRoutServer;
    public enumServerConnectState m_eConnectStateGameServer;

    /// <summary>
    /// Last protocol number seen from the game server other than the keep-alive reply; it stays -1
    /// until one arrives.
    /// </summary>
    public int m_eLastGameServerPTCL = -1;

    /// <summary>
    /// Passed to NetServer.Connect and incremented on every attempt, failed ones included.
    /// </summary>
    int m_RS_Index = 0;
    int m_GS_Index = 0;

    public NetManager()
    {
        m_pRoutServer = null;
        m_pGameServer = null;

        m_eConnectStateRoutServer = enumServerConnectState.state_disconnect;
        m_eConnectStateGameServer = enumServerConnectState.state_disconnect;

        m_PacketLock = new bool[20168];
        InitPacketLock();
    }

    // 라우터서버에 대한 함수들
    public bool IsConnectRoutServer()
    {
        // All three conditions must hold, since the state value is changed only by this class and
        // can still read connected after the socket itself has dropped.
        if (m_eConnectStateRoutServer != enumServerConnectState.sate_connection)
            return false;

        if (m_pRoutServer == null)
            return false;

        return m_pRoutServer.IsConnected();
    }

    public bool ConnectRoutServer(string strIp, int nPort)
    {
        // 예전 서버에 접속한 상황에 대하여 처리..
        ST<Util>.inst().Log("Try to ConnectRoutServer :" + strIp + ", Port :" + nPort + ",State : " + m_eConnectStateRoutServer);
        if (m_pRoutServer != null)
        {
            DisConnectRoutServer(0);
            // The sleep blocks the calling thread for 100 ms before a new server is created.
            Thread.Sleep(100);
        }

        // Marked as trying while the new server is built and connected; the connected state is set
        // only after Connect returns true.
        m_eConnectStateRoutServer = enumServerConnectState.state_try_connection;

        try
        {
            m_pRoutServer = new NetServer();
            m_pRoutServer.m_strName = "rout server";
        }
        catch (System.Exception e)
        {
            ST<Util>.inst().Log(e.Message);
            m_eConnectStateRoutServer = enumServerConnectState.state_disconnect;

            return false;
        }

        try
        {
            ST<Util>.inst().Log("start m_pRoutServer.Connect");
            if (m_pRoutServer.Connect(strIp, nPort, true, m_RS_Index++) == false)
            {
                ST<Util>.inst().Log(" start m_pRoutServer.Connect   FAIL");
                m_eConnectStateRoutServer = enumServerConnectState.state_disconnect;
                return false;
            }
        }
        catch (System.Exception e)
        {
            ST<Util>.inst().Log("start m_pRoutServer.Connect  Ex " + e.Message);
            m_eConnectStateRoutServer = enumServerConnectState.state_disconnect;
            return false;
        }

        m_eConnectStateRoutServer = enumServerConnectState.sate_connection;

        ST<Util>.inst().Log("  m_pRoutServer.Connect Success : " + strIp + ", Port :" + nPort);
        return true;
    }

    public virtual void DisConnectRoutServer(byte _Caller)
    {
        ST<Util>.inst().Log("DisConnectRoutServer  --------- 1 _Caller : " + _Caller);


        // The state is reset even when there is no server, so a call then only changes the state.
        m_eConnectStateRoutServer = enumServerConnectState.state_disconnect;
        if (m_pRoutServer == null)
            return;
        ST<Util>.inst().Log("DisConnectRoutServer  --------- 2 _Caller : " + _Caller);
        m_pRoutServer.Disconnect();
        m_pRoutServer = null;
        ST<Util>.inst().Log("DisConnectRoutServer  --------- 3 _Caller : " + _Caller);
    }

    bool InspectRoutServerPacket()
    {
        // 서버가 없으면 처리하지 않는다.
        if (m_pRoutServer == null)
            return false;

        if (m_pRoutServer.IsConnected() == false)
            return false;

        if (m_pRoutServer.IsRecvQueueEmpty())
            return false;

        // True only when a connected server has something queued; UpdateRoutServerPacket then pops
        // a single packet.
        return true;
    }

    protected virtual void Execute_ReceivecRoutPacket(ref PACKET _ReceivedPacket) { }

    // 라우트 서버로의 접속을 확인하고, 접속이 끊겼으면 소캣을 정리한다.
    // 게임 서버 관련해서는 연결이 끊겼다고 하더라도 그 처리가 전혀 다르기 때문에
    // 처리하지 않는다.
    public bool CheckRoutServerConnection()
    {
        if
        ((
            m_eConnectStateRoutServer == enumServerConnectState.sate_connection
            && m_pRoutServer != null
            && m_pRoutServer.IsEventDisconnectServer())
        )
        {
            // 라우트 서버와의 연결이 끊겼다.
            // 여기서 게임 서버로의 연결을 검사할 필요는 없다.
            m_eConnectStateRoutServer = enumServerConnectState.state_disconnect;
            if (m_pRoutServer == null)
                return false;
            m_pRoutServer.Disconnect();
            m_pRoutServer = null;

            // Returns false after a disconnect event and true otherwise, including when no server
            // exists.
            return false;
        }

        return true;
    }

    public bool UpdateRoutServerPacket()
    {
        if (!InspectRoutServerPacket())
            return false;

        // PopPacket can still yield null; then no handler runs, yet true is returned.
        PACKET received = m_pRoutServer.PopPacket();
        if (received != null)
            Execute_ReceivecRoutPacket(ref received);

        return true;
    }

    // 테스트용
    void DisconnectEventRountServer()
    {
    }

    // 게임 서버에 대한 함수들
    public bool IsConnectGameServer()
    {
        // Reported from the keep-alive flag, not from the socket or m_eConnectStateGameServer.
        return KeepAliveEventor.IsOn;
    }

    public bool ConnectGameServer(
        string strIp, int nPort
    )
    {
        // 예전 서버에 접속한 상황에 대하여 처리..
        if (m_pGameServer != null)
        {
            DisConnectGameServer(4);
            Thread.Sleep(100);
        }

        m_eConnectStateGameServer = enumServerConnectState.state_try_connection;

        try
        {
            m_pGameServer = new NetServer();
            m_pGameServer.m_strName = "game server";
        }
        catch (System.Exception e)
        {
            ST<Util>.inst().Log(e.Message);
            m_eConnectStateGameServer = enumServerConnectState.state_disconnect;
            return false;
        }

        try
        {
            if (m_pGameServer.Connect(strIp, nPort, false, m_GS_Index++) == false)
            {
                m_eConnectStateGameServer = enumServerConnectState.state_disconnect;
                return false;
            }
        }
        catch (System.Exception e)
        {
            m_eConnectStateGameServer = enumServerConnectState.state_disconnect;
            ST<Util>.inst().Log(e.Message);

            return false;
        }

        m_eConnectStateGameServer = enumServerConnectState.sate_connection;

        return true;
    }

    public virtual void DisConnectGameServer( int _Caller )
    {
        m_eConnectStateGameServer = enumServerConnectState.state_disconnect;
        if (m_pGameServer == null)
            return;

        m_pGameServer.Disconnect();
        m_pGameServer = null;
    }

    bool InspectGameServerPacket()
    {
        // 서버가 없으면 처리하지 않는다.
        if (m_pGameServer == null)
            return false;
        // Unlike the route check, no connection or queue test is made, so PopPacket is called
        // whenever a server exists.
        return true;
    }

    protected virtual void Execute_ReceivedGamePacket(ref PACKET _ReceivedPacket) { }

    public PACKET UpdateGameServerPacket()
    {
        if (!InspectGameServerPacket())
            return null;

        PACKET received = m_pGameServer.PopPacket();
        if (received != null)
        {
            Execute_ReceivedGamePacket(ref received);
            // Keep-alive replies are left out so the field keeps the protocol of the last other
            // packet.
            if (received.ptcl != (int)ePTCL.PTCL_RES_CHECK_KEEP_ALIVE)
            {
                m_eLastGameServerPTCL = received.ptcl;
            }
        }
        
        // Null when there is no server or nothing was popped; otherwise the packet, after its
        // handler has run.
        return received;
    }

    public void SendREQ_CHECK_KEEP_ALIVE()
    {
        REQ_CHECK_KEEP_ALIVE _Packet = new REQ_CHECK_KEEP_ALIVE();
        // The field is passed by ref, so SendData can read or replace m_pGameServer itself.
        _Packet.SendData(ref m_pGameServer);
    }

    // 락 관련
    public void InitPacketLock()
    {
        // Only the first PTCL_MAX entries are cleared.
        for (int i = 0; i < (int)ePTCL.PTCL_MAX; ++i)
            m_PacketLock[i] = false;
    }

    public void PacketLock(int eType)
    {
        // Numbers at or above PTCL_MAX are ignored when locking or unlocking and read back as
        // unlocked.
        if (eType >= (int)ePTCL.PTCL_MAX)
            return;

        m_PacketLock[(int)eType] = true;
    }

    public void PacketUnLock(int eType)
    {
        if (eType >= (int)ePTCL.PTCL_MAX)
            return;

        m_PacketLock[(int)eType] = false;
    }

    public bool IsPacketLock(int eType)
    {
        if (eType >= (int)ePTCL.PTCL_MAX)
            return false;

        return m_PacketLock[(int)eType];
    }
}
