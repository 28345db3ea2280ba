/*
 * Debug overlay that, while Util logging is on, rewrites a GUIText once per second. The text holds
 * frame rate, login address, server connection flags, reconnect timers, remaining connect times,
 * the current lobby, managed memory and account fields. A FpsChecker is ticked each frame, and its
 * true return gates each rebuild.
 */
using System;

using UnityEngine;

// Attach to a GUIText to make a frames/second indicator.

public class HUDFPS : MonoBehaviour
{
    /// <summary>
    /// FpsChecker's private Start is never invoked, so counting begins from the fields' default
    /// zeros.
    /// </summary>
    FpsChecker mUpdateFps = new FpsChecker();

    void Start()
    {
        // A missing GUIText is only reported; the component stays enabled and Update still runs.
        if (!guiText)
        {
            Debug.LogError("G5_Log_UtilityFramesPerSecond needs a GUIText component!");
            return;
        }
    }

    void Update()
    {
        if (true == ST<Util>.inst().IsLoging)
        {
            // Ticked only while logging, so the frame count pauses when logging is off and resumes
            // without a reset.
            if ( mUpdateFps.Update() )
            {
                string IPStr        = GlobalMyInfo.m_LoginIP;
                bool   b3G          = ST<Util>.inst().Is3G();
                bool   b_wifi       = ST<Util>.inst().IsWIFI();

                G5_NetMgr instNetMgr = ST<G5_NetMgr>.inst();

                float WaitingTime = instNetMgr.m_WaitingTime_RC;
                bool bWaitingReConnect = instNetMgr.m_IsWaitingReConnect;
                bool bAutoReConnect = fbUtil.m_IsAutoConnect;

                // Remaining seconds before each timeout; for example, a game-server delay of 3
                // gives 13 - 3 = 10.
                float FBWaitingTime = 5f - fbUtil.WaitingDelay; // 여유 시간
                float GSWaitingTime = 13f - instNetMgr.WaitingDelay; // 여유 시간

                bool b_routServer = instNetMgr.IsConnectRoutServer();
                bool b_GameServer = instNetMgr.IsConnectGameServer();

                int Last_PTCL = instNetMgr.m_eLastGameServerPTCL;



                // The first PTCL field prints a fixed literal, while the second line shows the
                // live last game-server protocol. GC.GetTotalMemory(false) reports the managed
                // heap without forcing a collection.
                guiText.text =    "Ver. Android" 
                                + ",IP:" + IPStr 
                                + ",PTCL : " + 82
                                + ",FPS:" + mUpdateFps.mFps 

                                + "\nnOnline:" + b_GameServer
                                + ", Rout : " + b_routServer
                                + ", PTCL : " + Last_PTCL
                                + ", AbnormalGameExit : " + GlobalMyInfo.m_IsAbnormalGameExit
                                
                                + "\n3G:" + b3G
                                + ",WIFI:" + b_wifi

                                + "\nIsWaitingRC:" + bWaitingReConnect 
                                + ", sec : " + WaitingTime 

                                + "\nIsAutoReConnect: " + bAutoReConnect
                                + "\nFb_ConnectTime : " + FBWaitingTime
                                + "\nGs_ConnectTime : " + GSWaitingTime

                                + "\nCurScene: " + G5_OneLobby.inst.mCurLobby

                + "\nmemory:" + GC.GetTotalMemory(false).ToString()
                + "\nMemerNo:" +  GlobalMyInfo.m_MemberNo
                + ",Nickname:" +  GlobalMyInfo.m_NickName

                                + ""; ;
            }
        }
    }
}
