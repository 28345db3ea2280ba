/*
 * Runs a background heartbeat for the game-server link. A thread wakes every 300 ms. While no
 * request is pending and KeepAliveEventor.IsOn is set, it calls Send every 4 seconds; once a
 * request is pending, it kicks after 2 seconds unless Receive clears the waiting flag first. A
 * kick leaves one event in KeepAliveEventor's queue, turns IsOn off and stops the thread. The
 * timestamps and flags are plain statics read and written both by the heartbeat thread and by
 * callers of Send, Receive and Kick.
 */
using System.Threading;
using System;

public static class KeepAliver
{
    const float m_KickSec = 2f;

    const float m_CheckCycleSec = 4f;

    static DateTime m_LastCheckTime;
    static DateTime m_LastSentTime;

    static bool IsWaiting;

    static int m_NameIndex = 0;

    static Thread m_Thread = null;

    static void SetWaiting(bool _set)
    {
        IsWaiting = _set;
    }

    static void Delete_Thread()
    {
        if (m_Thread != null)
        {
            m_Thread.Abort();
            m_Thread.Join();
            m_Thread = null;
        }
    }

    public static void StartThread()
    {
        // Initialize runs before the old thread is stopped, so the new loop starts with IsOn set,
        // no pending request and both timestamps at now.
        Initialize();
        Delete_Thread();

        m_Thread = new Thread(Update);
        m_Thread.Name = "Keep_" + m_NameIndex++;
        m_Thread.Start();
    }

    static void Initialize()
    {
        KeepAliveEventor.IsOn = true;
        SetWaiting(false);

        DateTime _now = DateTime.Now;

        m_LastCheckTime = _now;
        m_LastSentTime = _now;
    }

    public static void Quit(string _Desc)
    {
        KeepAliveEventor.IsOn = false;

        Delete_Thread();
    }

    public static void Receive()
    {
        SetWaiting(false);

        if (G5_OneLobby.inst.IsPlayingGameState_Multi())
        {
            if (KeepAliveEventor.IsOn == false)
            {
                ST<Util>.inst().Log(" MULTI IsOn make ---->TRUE");
                KeepAliveEventor.IsOn = true;

                // IsOn is already true here, so a later Receive will not reach these checks again
                // until IsOn is cleared.
                if (GlobalMyInfo.m_IsAbnormalGameExit)
                {
                    return;
                }

                if (GameStateMgr.State != GameStateMgr.eState.Play)
                {
                    return;
                }
                ST<G5_NetMgr>.inst().SendREQ_GAMEROOM_STATE_INFO();
            }
        }
    }

    public static bool IsAliveThread()
    {
        if (m_Thread == null)
            return false;


        if (m_Thread.IsAlive == false)
            return false;

        return true;

    }

    public static void Send(byte _desc)
    {
        if (m_Thread != null)
        {
            if (m_Thread.IsAlive == true &&
                m_Thread.ThreadState == ThreadState.Suspended)
            {
                m_Thread.Resume();
            }
        }

        // At most one request is pending: repeated calls only resume the thread and return,
        // leaving the timestamps alone.
        if (IsWaiting)
            return;

        DateTime _now = DateTime.Now;
        m_LastCheckTime = _now;
        m_LastSentTime = _now;
        SetWaiting(true);
        ST<G5_NetMgr>.inst().SendREQ_CHECK_KEEP_ALIVE();
    }

    public static void Kick(eKeepAliveEvent _Event)
    {
        KeepAliveEventor.Clear();
        KeepAliveEventor.addEvent(_Event);

        Quit(_Event.ToString());
    }

    public static void Check_n_Kick()
    {
        // Kicks only once IsOn has already been turned off.
        if (KeepAliveEventor.IsOn)
            return;


        Kick(eKeepAliveEvent.Kick_Default);

    }

    static void Update()
    {
        try
        {
            while (true)
            {
                System.Threading.Thread.Sleep(300);

                DateTime _now = DateTime.Now;

                // 보냈다. 대기 중이다!!
                if (IsWaiting)
                {
                    TimeSpan _diff = _now - m_LastSentTime;
                    if (_diff.TotalSeconds >= m_KickSec)
                    {
                        // When Kick is called on this thread it aborts the thread itself, so the
                        // exception lands in the catch below and the loop ends.
                        Kick(eKeepAliveEvent.Kick_Default);
                    }
                }
                else if (KeepAliveEventor.IsOn)
                {
                    TimeSpan _diff = _now - m_LastCheckTime;
                    // 사이클 마다 보낸다.
                    if (_diff.TotalSeconds >= m_CheckCycleSec)
                    {
                        Send(0);
                    }
                }
            }
        }
        catch (ThreadAbortException _ThreadAbortExtion)
        {
            ST<Util>.inst().Log(" exception KeepAliver's ThreadState : " + _ThreadAbortExtion.Message);
        }
    }
};
