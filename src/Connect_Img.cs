/*
 * Drives Facebook login and server reconnection through static state. Try_Manual reserves a manual
 * connect and records the lobby action and the time. update is polled repeatedly and waits until
 * neither server is mid-connection. It then either adopts a fresh automatic connection, drops a
 * stale one, stops because the game server is already connected, or starts a manual login once a
 * second has passed. Try_Auto drops any reservation and logs in automatically.
 */
using UnityEngine;
using System;

public static class Connect_Img
{
    /// <summary>
    /// Lobby action to reserve once login finishes; every Call_FaceBook_Login resets it to NONE.
    /// </summary>
    static G5_OneLobby.E_LOBBY_TYPE m_eRunType = G5_OneLobby.E_LOBBY_TYPE.NONE;
    static byte m_Caller = 0;
	public static bool reservedManual = false;
    static DateTime m_ReservedFrame;
	
    public static void PopUp_Answer_FbLogin(bool _Result)
    {
        if (_Result == true)
		{
			fbUtil.login( false );
		}
    }

    static void Call_FaceBook_Login( bool _IsAuto )
    {
        ST<Util>.inst().Log(" -=-=-=-=-=-=-=-=-=-=-= Call_FaceBook_Login   " + _IsAuto);
        
        // Because of this reset, update reserves the next action before it calls this method.
        m_eRunType = G5_OneLobby.E_LOBBY_TYPE.NONE;
			
		// In the editor a default user is refused; otherwise the connection goes straight to the
		// route server without calling fbUtil.login. Platforms other than the editor and iPhone do
		// nothing here.
		if( Application.isEditor )
        {
			if( GlobalMyInfo.IsDefaultUser() == true )
			{
				GlobalPopup.Popup("Please login F1~F8 on LoginScene ");
				return;
			}
			
            fbUtil.m_IsAutoConnect = _IsAuto;
			ST<G5_NetMgr>.inst().Start_Rout_Server();
        }
		else if(Application.platform == RuntimePlatform.IPhonePlayer )
		{
	        // A manual login by a default user asks first; a yes answer reaches
	        // PopUp_Answer_FbLogin, which logs in non-automatically.
	        if( GlobalMyInfo.IsDefaultUser() == true && _IsAuto == false )
	        {
	            GlobalPopup.Popup( 70000190 , ePopupStyle._YesNo , PopUp_Answer_FbLogin);
	        }
	        else
			{
	        	fbUtil.login( _IsAuto );
			}
		}
    }

    public static void Try_Manual(G5_OneLobby.E_LOBBY_TYPE eType, byte _Caller)
    {
        m_Caller = _Caller;
        m_eRunType = eType;
        
        Loading_Img.On_Unlimit(_Caller);
        ST<G5_NetMgr>.inst().Cancel_ReserveReConnect(10);

        ST<Util>.inst().Log(m_eRunType + " ]  Try_Manual m_Caller : " + m_Caller);

        reservedManual = true;
        m_ReservedFrame = DateTime.Now;
    }

    public static void Try_Auto()
    {
        m_Caller = 0;
        reservedManual = false;
        Call_FaceBook_Login(true);
    }

    public static void update() 
    {
        if( reservedManual == false )
            return;

        if (ST<G5_NetMgr>.inst().m_eConnectStateRoutServer == enumServerConnectState.state_try_connection)
            return;
        if (ST<G5_NetMgr>.inst().m_eConnectStateGameServer == enumServerConnectState.state_try_connection)
            return;
        
        if (fbUtil.m_IsAutoConnect == true)
        {
            // Example: if the game server connected 400 ms ago, that automatic connection is taken
            // as the result; at 1500 ms it is treated as stale and both servers are dropped below.
            if (ST<G5_NetMgr>.inst().GetMilliseconds_LastGameServerConnection() < 1000.0)           //게임서버 연결 체크... 너무 처음 접속했을 경우 실행하지 않는다.
            {
                ST<Util>.inst().Log("   Connect from Auto" + ST<G5_NetMgr>.inst().GetMilliseconds_LastGameServerConnection());

                fbUtil.m_IsAutoConnect = false;
                reservedManual = false;

                if (ST<G5_NetMgr>.inst().GetMilliseconds_LastGameServerEmblemData() < 1000.0)    
                {
                    G5_OneLobby.inst.SetReserveLoginNextAction(m_eRunType, 0);
                    G5_OneLobby.inst.RunReserveLoginNextAction();
                    Loading_Img.OffAll(24);
                }
                else
                {
                    G5_OneLobby.inst.SetReserveLoginNextAction(m_eRunType, 1);
                }
                return;
            }
            else
                ST<Util>.inst().Log(m_eRunType + "   Manual connect start release! " + DateTime.Now + " , " + ST<G5_NetMgr>.inst().IsConnectGameServer() + " , " + ST<G5_NetMgr>.inst().IsConnectRoutServer());
           
            
            // reservedManual stays true, so a later update falls through to the game-server check
            // or the timer branch.
            fbUtil.m_IsAutoConnect = false;
            ST<G5_NetMgr>.inst().DisConnectRoutServer((byte)15);
            ST<G5_NetMgr>.inst().DisConnectGameServer(13);
        }
        else if(ST<G5_NetMgr>.inst().m_pGameServer != null && ST<G5_NetMgr>.inst().m_pGameServer.IsConnected())
        {
			reservedManual = false;
            Loading_Img.OffAll(25);
            ST<Util>.inst().Log("Connect_Img  KeepAliveEventor.IsOn return");
        }
        else
        {
            // The one-second wait is measured from the Try_Manual call, not from the disconnect.
            if (DateTime.Now.Subtract(m_ReservedFrame).TotalSeconds >= 1.0)
            {
                if (m_eRunType != G5_OneLobby.E_LOBBY_TYPE.NONE)
                    G5_OneLobby.inst.SetReserveLoginNextAction(m_eRunType, 2);

                Call_FaceBook_Login(false);
                reservedManual = false;
            }
        }
    }
}
