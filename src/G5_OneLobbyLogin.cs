/*
 * Runs the login screen: on Start it loads the saved common file and then either logs in again
 * automatically or waits for the player. SetLoginState is the one place where m_CurState changes,
 * and the loading image and login button follow it there. TryToConnectServer does not stay
 * current, because it moves at once to Auto_Logining or Login_Fail. Update polls every frame in
 * the other two states until the network managers report a login, then picks the next lobby page.
 * In the editor, logins go through __Connect_Without_Hsp with a member number; on devices
 * Push_Login hands off to fbUtil.login.
 */
using UnityEngine;

public class G5_OneLobbyLogin : G5_OneLobbyBase
{
    private enum eState
    {
        Auto_Logining = 0,
        Login_Fail = 1,
        TryToConnectServer,
    }

    UIButton m_btnOffline;
    UIButton m_btnOnline;

    eState m_CurState;

    public override void Start()
    {
        m_btnOffline = GameObject.Find("G5_loginPage2_ui_bt_offline").GetComponent<UIButton>();
        m_btnOnline = GameObject.Find("G5_loginPage2_ui_bt_login").GetComponent<UIButton>();

        // Hiding the notice also makes both login buttons visible.
        ShowOffline_Notice(false);
        LoginButtonEnable(true);

        GlobalMyInfo.m_AdvMapLoad.bFirstLoading = true;
        
        bool bIsExist = ST<SaveMgr>.inst().IsExist_CommonFile();
        ST<Util>.inst().Log("!! Save file exist  : " + bIsExist);

        // 파일 있을 경우.
        if (bIsExist)
        {
            // Only an existing file is loaded; with no file, or with no network, the player gets
            // the login buttons.
            ST<SaveMgr>.inst().Load_CommonFile();
            GlobalMyInfo.Load();

            // 3G나 WIFI가 연결되어있을때.
            if (ST<Util>.inst().Is_3G_or_WIFI())
            {
                bool bDefaultUser = GlobalMyInfo.IsDefaultUser();

                if (bDefaultUser)// 초기유저면 로그인 팝업만나옴
                {
                    SetState_LoginFail();
                }
                else// 기존 유저면 로그인 시도
                {
                    SetState_Auto_Logining();
                    Push_Login();
                }
            }
            else
            {
                SetState_LoginFail();
            }
        }
        else
        {
            // 없으면 강제로 로그인팝업
            SetState_LoginFail();
        }
    }
  
    public void SetState_TrytoConnectServer()
    {
        LoginButtonEnable(false);
        SetLoginState(eState.TryToConnectServer, 0);
    }

    public void SetState_Auto_Logining()
    {
        SetLoginState(eState.Auto_Logining, 1);
    }

    public void SetState_LoginFail()
    {
        SetLoginState(eState.Login_Fail, 3);
    }

    /// <summary>
    /// The _caller byte only labels the log line, showing which path set the state.
    /// </summary>
    void SetLoginState(eState _State, byte _caller)
    {
        ST<Util>.inst().Log("SetState --> Prev ;" + m_CurState + " Cur : " + _State + ", Caller :" + _caller);
        m_CurState = _State;

        switch (m_CurState)
        {
            case eState.TryToConnectServer:
                {
                    // On success the state becomes Auto_Logining; on failure Login_Fail turns the
                    // login button back on before the network popup appears.
                    bool bConnected = ConnectRoutServer_lobby();

                    if (bConnected)
                    {
                        SetLoginState(eState.Auto_Logining, 4);
                    }
                    else
                    {
                        SetState_LoginFail();
                        Loading_Img.OffAll(40);
                        GlobalPopup.PopupNetwork(70000000, "LOGIN Update : TryToConnectServer connect fail rout server");
                    }
                }
                break;
            case eState.Auto_Logining:
                {
                    // The loading image stays up until Update leaves the page or Login_Fail turns
                    // it off.
                    Loading_Img.On_TargetType(LoadingData.eLoadTargetType.LTT_GAME_CONNECTION);
                }
                break;
            case eState.Login_Fail:
                {
                    Loading_Img.OffAll(41);
                    ShowOffline_Notice(false);
                    LoginButtonEnable(true);
                }
                break;
        }
    }
    
	

    public void LoginButtonEnable(bool _Enable)
    {
        m_btnOnline.controlIsEnabled = _Enable;
    }

	public override void Clear()
	{
	}

#region -Debug 디버그
    void __DebugUpdate()
    {
        // Debug keys work only while logging is on. F1 to F8 log in as member numbers 1 to 8, and
        // only the first key released in a frame counts.
        if (ST<Util>.inst().IsLoging == false)
        {
            return;
        }

        for (int i = 0; i < 8; ++i)
        {
            if (Input.GetKeyUp(KeyCode.F1 + i))
            {
                __Connect_Without_Hsp(i + 1);
                break;
            }
        }

        if (Input.GetKeyUp(KeyCode.F9))
        {
            // F9 logs in with the fixed member number shown.
            __Connect_Without_Hsp(100000916865191);
        }

    }

#endregion
    public override void Update()
    {
        switch (m_CurState)
        {
            // Both waiting states poll here; the page is left once mCurEmbPage is 4 and JoyNetMgr
            // reports a login.
            case eState.Login_Fail:
            case eState.Auto_Logining:
                {
                    if (ST<G5_NetMgr>.inst().mCurEmbPage == 4 && ST<JoyNetMgr>.inst().mIsLogin)
                    {
                        // MAIN is the default. With m_IsConnect_MakeCharacter set, an m_LocalInfo
                        // of 0 goes to SELECT_ADDRESS before mDartCount is checked; otherwise a
                        // positive mDartCount alone picks DART.
                        G5_OneLobby.E_LOBBY_TYPE next = G5_OneLobby.E_LOBBY_TYPE.MAIN;
                        if (GlobalMyInfo.m_IsConnect_MakeCharacter)
                        {
                            if (GlobalMyInfo.m_LocalInfo == 0)
                            {
                                next = G5_OneLobby.E_LOBBY_TYPE.SELECT_ADDRESS;
                            }
                            else if (GlobalMyInfo.mDartCount > 0)
                            {
                                next = G5_OneLobby.E_LOBBY_TYPE.DART;
                            }
                        }
                        else if (GlobalMyInfo.mDartCount > 0)
                        {
                            next = G5_OneLobby.E_LOBBY_TYPE.DART;
                        }

                        G5_OneLobby.inst.HideBottomMenu();
                        ST<G5_NetMgr>.inst().TurnOff_WatingConnectSuccess(0x8);
                        Loading_Img.OffAll(39);
                        G5_OneLobby.inst.SetCurSceneSettingMainPrevScene(next);
                    }
                }
                break;
        }
        __DebugUpdate();

    }


    public bool ConnectRoutServer_lobby()
    {
        // The common file is saved only after the rout server starts, so a failed attempt leaves
        // the saved data as it was.
        bool bConnected = ST<G5_NetMgr>.inst().Start_Rout_Server();

        if (bConnected) ST<SaveMgr>.inst().Save_CommonFile();

        return bConnected;
    }
    
    public void G5_loginPage2_ui_bt_login()
    {
        // Clears bit 1 << 1 (value 2) of the reserved next action first, even when the network
        // check below fails.
        G5_OneLobby.inst.ClearReserveLoginNextAction(1 << 1);

        if (ST<Util>.inst().Is_3G_or_WIFI() == false)
        {
            GlobalPopup.Popup(70000209);
            return;
        }

        Push_Login();
    }

    public void __Connect_Without_Hsp(long _MemeberNo)
    {
        fbUtil.__testAddFriends();

        // The nickname is "PC_" plus the number, so member 3 becomes "PC_3".
        GlobalMyInfo.TryLogin_OnUnityEditor = true;
        GlobalMyInfo.m_MemberNo = _MemeberNo;
        GlobalMyInfo.m_NickName = ("PC_" + _MemeberNo);
        Debug.Log("__Connect_NotUsingHSP  : " + _MemeberNo + ", GlobalMyInfo.Login_Without_Hsp :" + GlobalMyInfo.TryLogin_OnUnityEditor);
        bool bConnected = ConnectRoutServer_lobby();

        // On success the state moves to Auto_Logining and the login button is disabled; on failure
        // only a popup appears and the state stays as it was.
        if (bConnected)
        {
            ST<SaveMgr>.inst().Save_CommonFile();
            GlobalMyInfo.Load();
            SetLoginState(eState.Auto_Logining, 5);
            LoginButtonEnable(false);
        }
        else
        {
            GlobalPopup.PopupNetwork(70000000, "__Connect_Without_Hsp  connect fail rout server");
        }
    }

    public void Push_Login()
    {

        ST<Util>.inst().Log(" Push LOGIN ");

        // In the editor a default user only gets a popup; other users log in again with the stored
        // m_MemberNo.
        if (Application.isEditor)
        {
            if (GlobalMyInfo.IsDefaultUser())
            {
                GlobalPopup.Popup("PC에서는 정해진 ID로만 접속가능, F1~F8을 이용");
                return;
            }

            __Connect_Without_Hsp(GlobalMyInfo.m_MemberNo);
        }
        else
        {
            // On devices the button is disabled before fbUtil.login; entering Login_Fail is what
            // turns it back on.
            LoginButtonEnable(false);
            fbUtil.login(false);
        }
    }
    

    /// <summary>
    /// Offline play sets the same TryLogin_OnUnityEditor flag as the debug login, hides both
    /// buttons behind the yes/no popup and resets alarms at once, before the player answers.
    /// </summary>
    public void G5_loginPage2_ui_bt_offline()
    {
        GlobalMyInfo.TryLogin_OnUnityEditor = true;
        ShowOffline_Notice(true);

        GlobalMyInfo.ResetAllAlarm();

    }

    /// <summary>
    /// Yes continues through G5_loginPage2Popup_ui_bt_ok; No only brings the buttons back.
    /// </summary>
    public void Push_Offline_Ok(bool _result)
    {
        if (_result)
        {
            G5_loginPage2Popup_ui_bt_ok();

        }
        else
        {
            ShowOffline_Notice(false);
        }
    }

    /// <summary>
    /// Goes to MAIN through SetCurScene directly, without the polling in Update.
    /// </summary>
    public void G5_loginPage2Popup_ui_bt_ok()
    {
        ST<SaveMgr>.inst().Save_CommonFile();
        GlobalMyInfo.Load();
        G5_OneLobby.inst.HideBottomMenu();
        G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MAIN);
    }

    void ShowOffline_Notice(bool _Show)
    {
        if (_Show == true)
        {
            GlobalPopup.Popup(70000248, ePopupStyle._YesNo, new PopupInfo.OnCloseCallBack(Push_Offline_Ok));
        }
        m_btnOffline.gameObject.SetActiveRecursively(_Show == false);
        m_btnOnline.gameObject.SetActiveRecursively(_Show == false);
    }
}
