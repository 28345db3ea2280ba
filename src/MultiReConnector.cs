/*
 * One-shot timer: On arms it, and Update, called every frame, reads the clock only every 100th
 * call. Once five seconds have passed since On, it sends a single multi-reconnect kick through
 * KeepAliver and switches itself off.
 */
using UnityEngine;
using System;


public static class MultiReConnector
{
    static DateTime m_LastTryTime;
    const float m_ReTryGap = 5f; // 초 단위

    static bool IsOn = false;
    static int m_TryFrame = 0;
    static int m_NameIndex = 0;
    ///////////////////////////////////////////////////////////////////
    public static void On()
    {
        m_TryFrame = 0;
        m_LastTryTime = DateTime.Now;
        IsOn = true;
        m_NameIndex += 1;
    }

    ///////////////////////////////////////////////////////////////////
    public static void Off()
    {
        IsOn = false;
    }
    

    ///////////////////////////////////////////////////////////////////
    public static void Update()
    {
        if (IsOn == false) return;

        m_TryFrame += 1;

        // Despite its indentation, the reset below runs only after 100 calls have accumulated.
        if (m_TryFrame < 100) return; // 100프레임 마다 시간을 체크하겠다.
            m_TryFrame = 0;

        #region :: 시간 체크
        DateTime curTime = DateTime.Now;
        TimeSpan dateTimeUTCDiff = curTime - m_LastTryTime;
        double diffSec = dateTimeUTCDiff.TotalSeconds; // 초단위  

        #endregion

        // For example, On at 0 s with checks every 100 frames: the first check at or past 5 s
        // kicks. Because Off follows, a new On is needed to arm it again.
        if(m_ReTryGap > diffSec ) return;
        KeepAliver.Kick(eKeepAliveEvent.Kick_MultiReConnect);
        Off();
    }
}
