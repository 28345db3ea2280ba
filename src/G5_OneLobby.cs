/*
 * Runs the whole client flow from one MonoBehaviour. It tracks the current screen in mCurLobby,
 * keeps a back-stack of earlier screens in mPrevLobby, and holds the controller object for the
 * current screen in m_pCurLobby. SetCurScene updates the back-stack and then calls RefreshCurDlg,
 * which tears down the previous screen's prefab, controller and game scene and builds the new
 * ones. Each frame, Update pumps network packets to the game scene or the screen controller,
 * advances timers and reacts to keep-alive events, mostly through Disconnect_n_ReConnect. Pause
 * and resume handlers save data and correct timers for the time spent in the background. The many
 * button handlers are found by method name and forward to the controller or to static managers, so
 * Start must run first to fill the prefab-name table and find the scene objects they use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//
// Script Root Start. (Login-Game-Result)
public class G5_OneLobby : MonoBehaviour
{
	// for Scene Manage start -------------------------
	public enum E_LOBBY_TYPE
	{
		/// <summary>
		/// The numeric value of each screen indexes m_dlgs, so the order matters. LOGIN is 0 and
		/// STORY_NonStop is 22, so m_dlgs has 23 slots.
		/// </summary>
		LOGIN,
		MAIN,
		GUIDE,
		EMBLEM,
		JOYPOT,
		RANKING,
		COIN_SHOP,
		OPTION,
		GIFT,
		DART,

		STAGE,
		MAP,
		WATING_NonStop,
		SELECT_ADDRESS,
		GAME,
		RESULT_ADV,
		RESULT_NonStop,
		RESULT_MULTI,
		MULTI_LOBBY,
		MULTI_RANDOM,
		MULTI_FRIEND,
		STORY_ADV,//조각카드 만들면서 나오는 스토리
		STORY_NonStop,//조각카드 만들면서 나오는 던전스토리
		/// <summary>
		/// COUNT must stay after every real screen, because m_dlgs is sized by it and RefreshCurDlg
		/// loops from 0 to COUNT-1. NONE comes after COUNT, so it has no prefab slot and only marks
		/// that no screen or step is set.
		/// </summary>
		COUNT,
		NONE,
	}
	/// <summary>
	/// Back-stack of screens, oldest first. SetCurScene pushes the screen being left, or cuts the
	/// stack back when the target is already on it. SetPrevScene takes the last entry as the new
	/// current screen.
	/// </summary>
	public List<E_LOBBY_TYPE> mPrevLobby = new List<E_LOBBY_TYPE>();
	/// <summary>
	/// Screens that SetCurScene never pushes onto mPrevLobby, so back navigation skips them. Start
	/// fills it with GAME and the three result screens.
	/// </summary>
	public List<E_LOBBY_TYPE> mNotPrevList = new List<E_LOBBY_TYPE>();
	// for Scene Manage end -------------------------
	string[] m_dlgs = new string[(int)E_LOBBY_TYPE.COUNT];
	/// <summary>
	/// Delay handed to ReConnect_Reserve by AutoReConnect when a reconnect is scheduled instead of
	/// started at once.
	/// </summary>
	const float ReservedSecond_AutoConnect = 3.0f;

	//===============================================
	// Scene Control
	// 
	E_LOBBY_TYPE m_eConnectCurStep = E_LOBBY_TYPE.NONE;
	/// <summary>
	/// Together with m_eConnectCurStep, holds a screen change reserved until a connection finishes.
	/// The current step records which screen was showing when the change was reserved, so
	/// RunReserveLoginNextAction can drop the change if the user has moved on.
	/// </summary>
	E_LOBBY_TYPE m_eConnectNextStep = E_LOBBY_TYPE.NONE;

	//===============================================
	// 

	public bool m_IsPrevSceneIsMultiMatching = false;
	public bool m_IsBuyingAtCoinShop = false;
	/// <summary>
	/// Current screen. It is public, so Unity serializes it, and the first RefreshCurDlg in Start
	/// builds whatever value it holds. Nearly every switch in this class branches on it.
	/// </summary>
	public E_LOBBY_TYPE mCurLobby = E_LOBBY_TYPE.NONE;
	/// <summary>
	/// Non-null only from PlayAdventure or PlayNonstop until the next RefreshCurDlg, which releases
	/// it and sets it to null.
	/// </summary>
	public G5_PlayScene m_GameMain = null; // gamePlay scene
	//
	// cLobby Script Base
	G5_OneLobbyBase m_pCurLobby;
	
	/// <summary>
	/// These three bottom-menu objects are found by name in Start. RefreshCurDlg shows or hides
	/// them per screen, and G5_common_ui_bt_sub toggles the background panel.
	/// </summary>
	GameObject m_Button_BottomMenu;
	GameObject m_Button_BottomParent;
	GameObject m_BackGround_BottomMenu;

	public G5_MyInfo mMyInfo;

	Queue<E_LOBBY_TYPE> m_NextScene;
	/// <summary>
	/// Found in Start. SetCurScene calls Dismiss Forwards on it after every screen change, and
	/// HideBottomMenu calls Dismiss Backwards.
	/// </summary>
	UIPanelManager mPanelMgr = null;
	/// <summary>
	/// Start reassigns these four by name. RefreshCurDlg switches between the lobby and game
	/// backgrounds and music according to the current screen and the BGM option.
	/// </summary>
	public GameObject mLobbyBgm;
	public GameObject mGameBgm;
	public GameObject mLobbyBack;
	public GameObject mGameBack;
	public bool mSoundOptionChanged = false;

	/// <summary>
	/// Static handle to this component, set in the constructor rather than in Awake. SetInvoke and
	/// the debug buttons use it as the callback target.
	/// </summary>
	public static G5_OneLobby inst = null;

	//
	private float mDartChargeTimer = 0.0f;
	/// <summary>
	/// Set when the app is suspended, while mPauseOffTime is set when it resumes. The difference is
	/// the background gap that Resume_Process and UpdateDartCount_PauseState apply. Start sets both
	/// to the same moment, so the gap is zero until the first pause.
	/// </summary>
	public DateTime mPauseOnTime;
	public DateTime mPauseOffTime;

	/// <summary>
	/// Exclamation markers found in Start. RefreshExclmataionMark and TurnOff_ExclmataionMark drive
	/// them from the GlobalMyInfo change flags, and each access checks for null except where noted
	/// there.
	/// </summary>
	public GameObject m_MenuAlram;
	public GameObject m_EmblemAlram;
	public GameObject m_JoyAlram;
	public GameObject m_GiftAlram;
	
	//
	CameraSwitcher	m_pCamSwitch;
	/// <summary>
	/// Set only at the end of Start. OnApplicationPause ignores pause and resume events until it is
	/// true, because both handlers use objects that Start creates.
	/// </summary>
	bool m_IsInitialize = false;
	//
	
	G5_OneLobby() // called 없으면 constructor사용.
	{
		// Assigned here instead of in Awake, so inst points at the most recently constructed
		// instance.
		inst = this;
	}
	/// <summary>
	/// Returns true when the calling button handler must stop. There are three outcomes: with no
	/// network it shows a popup and returns true; with a live game-server connection it returns
	/// false and the caller proceeds; with a network but no connection it forces a disconnect and
	/// reconnect, hands the callback to the net manager and returns true. Handlers such as
	/// G5_multi_gamechoice_ui_bt_random pass themselves, so the same action can run again once the
	/// connection process finishes.
	/// </summary>
	public bool IsPopup_by3GCheck(CallBackFunc _CallBack, string _desc)
	{
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053); //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
			return true;
		}

		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == true)
		{
			return false;
		}

		// Uses the Kick_Button event. How Disconnect_n_ReConnect reacts to it depends on the
		// current screen: some screens show a popup and others reconnect at once.
		Disconnect_n_ReConnect("push Button", eKeepAliveEvent.Kick_Button);
		

		// The callback and its description go to the net manager only after the disconnect call,
		// so they are attached to the new connection process.
		ST<G5_NetMgr>.inst().SetCallBack_Finish_Game_Connection_Process(_CallBack
																	, _desc
																	);

		return true;
	}
	/// <summary>
	/// Same three checks as the overload above but with no retry callback, so after a reconnect the
	/// user has to press the button again.
	/// </summary>
	public bool IsPopup_by3GCheck()
	{
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053); //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
			return true;
		}

		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == true)
		{
			ST<Util>.inst().Log("IsPopup_by3GCheck network alive !! ");
			return false;
		}
		Disconnect_n_ReConnect("push Button", eKeepAliveEvent.Kick_Button);
		
		return true;
	}

	~G5_OneLobby()
	{
	}

	//------------------------------------------
	// Start
	//
	void Start()
	{
		// Requests a frame rate far above any display, so the effective rate is whatever the
		// platform and vSync allow.
		Application.targetFrameRate = 1000;
		mPauseOnTime = mPauseOffTime = System.DateTime.Now;

		// Global data, strings, player info and the joy system are initialized before any screen
		// is built, because RefreshCurDlg and the screen controllers read them.
		DataManager.Init();
		StringMgr.Init();
		GlobalMyInfo.Init();
		JoySys.Init();
		m_pCamSwitch = new CameraSwitcher();
		// The camera starts in lobby mode. SetCurScene switches it to the play camera only for
		// GAME.
		m_pCamSwitch.OnPlayCamera(false);
		GlobalPopup.initialize();
		ST<G5_GameGuideMgr>.inst().Initiailze();
		
		m_Button_BottomParent = GameObject.Find("G5_common_ui_sub");
		m_Button_BottomMenu = GameObject.Find("G5_common_ui_bt_sub");
		m_BackGround_BottomMenu = GameObject.Find("G5_main_ui_bt_img_back");
		// The expanded bottom-menu background starts hidden, and RefreshCurDlg hides it again
		// whenever it shows the bottom buttons.
		m_BackGround_BottomMenu.SetActiveRecursively(false);

		m_NextScene = new Queue<E_LOBBY_TYPE>();
		mPanelMgr = GameObject.Find("UIpanalmgr").GetComponent<UIPanelManager>();

		//
		GameObject Obj = GameObject.Find("G5_Script");
		// The G5_Script object is optional. When it exists, its position becomes the initial block
		// position and its Util component is registered with the Util singleton.
		if (Obj)
		{
			ST<G5_Global>.inst().SetBlocksInitialPosition(Obj.transform.position);
			ST<G5_Global>.inst().Start();

			Util _pUtil = Obj.GetComponent<Util>();
			ST<Util>.inst().SetUtil(ref _pUtil);
		}

		// Back
		mLobbyBack = GameObject.Find("G5_main_ui_backGround");
		mLobbyBgm = GameObject.Find("g5_bbgm_wait");
		mGameBack = GameObject.Find("G5_play_back");
		mGameBgm = GameObject.Find("g5_bgm_map1");
		//
		// DlgName Create Scene Value

		mMyInfo = new G5_MyInfo();
		// Prefab names indexed by screen. CreateObj_KeepPos renames each instance to this name,
		// which lets GetCurDlg and RefreshCurDlg find it again with GameObject.Find. GUIDE gets no
		// name because RefreshCurDlg never loads a prefab for it, and MULTI_RANDOM and
		// MULTI_FRIEND share one prefab.
		m_dlgs[(int)E_LOBBY_TYPE.LOGIN] = "G5_login";
		m_dlgs[(int)E_LOBBY_TYPE.MAIN] = "G5_main";
		m_dlgs[(int)E_LOBBY_TYPE.EMBLEM] = "G5_emblem";
		m_dlgs[(int)E_LOBBY_TYPE.JOYPOT] = "G5_joy";
		m_dlgs[(int)E_LOBBY_TYPE.RANKING] = "G5_rank";
		m_dlgs[(int)E_LOBBY_TYPE.COIN_SHOP] = "G5_coin";
		m_dlgs[(int)E_LOBBY_TYPE.OPTION] = "G5_option";
		m_dlgs[(int)E_LOBBY_TYPE.GIFT] = "G5_gift";
		m_dlgs[(int)E_LOBBY_TYPE.DART] = "G5_roulette";
		m_dlgs[(int)E_LOBBY_TYPE.STAGE] = "G5_adv_stage";
		m_dlgs[(int)E_LOBBY_TYPE.MAP] = "G5_adv_map";
		m_dlgs[(int)E_LOBBY_TYPE.SELECT_ADDRESS] = "G5_address";
		m_dlgs[(int)E_LOBBY_TYPE.WATING_NonStop] = "G5_dun_start";
		m_dlgs[(int)E_LOBBY_TYPE.GAME] = "G5_play";
		m_dlgs[(int)E_LOBBY_TYPE.RESULT_ADV] = "G5_adv_clear_1";
		m_dlgs[(int)E_LOBBY_TYPE.RESULT_NonStop] = "G5_dun_clear";
		m_dlgs[(int)E_LOBBY_TYPE.MULTI_LOBBY] = "G5_multi_gamechoice";
		m_dlgs[(int)E_LOBBY_TYPE.MULTI_RANDOM] = "G5_multi_randomM";
		m_dlgs[(int)E_LOBBY_TYPE.MULTI_FRIEND] = "G5_multi_randomM";
		m_dlgs[(int)E_LOBBY_TYPE.RESULT_MULTI] = "G5_multi_clear";
		m_dlgs[(int)E_LOBBY_TYPE.STORY_ADV] = "ad_story";
		m_dlgs[(int)E_LOBBY_TYPE.STORY_NonStop] = "non_story";
		//--------------------------

		m_MenuAlram = GameObject.Find("G5_common_ui_bt_sub_alram");
		m_EmblemAlram = GameObject.Find("G5_main_ui_bt_sub_emb_alram");
		m_JoyAlram= GameObject.Find("G5_main_ui_bt_sub_joy_alram");
		m_GiftAlram = GameObject.Find("G5_main_ui_bt_sub_gift_alram");

		// Builds the first screen from the serialized mCurLobby. It runs after the prefab table,
		// mMyInfo and the alarm objects are set, because it uses all of them.
		RefreshCurDlg();

		// Filled after the first screen is built, so the list only affects later SetCurScene
		// calls.
		mNotPrevList.Add(E_LOBBY_TYPE.RESULT_ADV);
		mNotPrevList.Add(E_LOBBY_TYPE.RESULT_MULTI);
		mNotPrevList.Add(E_LOBBY_TYPE.RESULT_NonStop);
		mNotPrevList.Add(E_LOBBY_TYPE.GAME);

		RRInappBillingPluginKit.InitInAppBillingSupport();
		// Set last, so a pause event that arrives during Start is still ignored.
		m_IsInitialize = true;
	}

	/// <summary>
	/// Drops any reserved screen change and turns off the loading images. Disconnect_n_ReConnect
	/// calls it on Kick_MaxDelay so a stale reservation cannot fire after the failed connection.
	/// </summary>
	public void ClearReserveLoginNextAction(byte btCaller)
	{
		Loading_Img.OffAll(9);
		m_eConnectCurStep = E_LOBBY_TYPE.NONE;
		m_eConnectNextStep = E_LOBBY_TYPE.NONE;

	}
	public void SetReserveLoginNextAction(E_LOBBY_TYPE eConnectNextStep
										, byte _Caller
										)
	{
		ST<Util>.inst().Log(m_eConnectNextStep + " ===================================  SetReserveLoginNextAction  " + eConnectNextStep + ",Caller : " + _Caller);
		// Records the screen showing now next to the target. For example, reserving JOYPOT while
		// on MAIN stores cur=MAIN and next=JOYPOT.
		m_eConnectCurStep = mCurLobby;
		m_eConnectNextStep = eConnectNextStep;
	}

	/// <summary>
	/// Applies a reserved screen change once, only if the user is still on the screen where it was
	/// reserved. For example, if JOYPOT was reserved on MAIN and the user opened OPTION before the
	/// connection finished, cur=MAIN does not equal OPTION, so nothing switches. Both fields are
	/// cleared either way, so the reservation never fires twice.
	/// </summary>
	public void RunReserveLoginNextAction()
	{
		ST<Util>.inst().Log(mCurLobby + "] RunReserveLoginNextAction " + m_eConnectNextStep);
		if (m_eConnectNextStep == E_LOBBY_TYPE.NONE)
		{
			return;
		}

		if(m_eConnectCurStep == mCurLobby)
		{
			SetCurScene(m_eConnectNextStep);
		}

		m_eConnectCurStep = E_LOBBY_TYPE.NONE;
		m_eConnectNextStep = E_LOBBY_TYPE.NONE;
	}

	public void Start_MovingDown_BottomMenu()
	{
	}
	// Connect
	//------------------------------------------
	// Set Current lobby Scene
	//
	public void SetCurScene(E_LOBBY_TYPE eScene)
	{
		// A request for the screen already showing returns before anything changes, so the screen
		// is not rebuilt and the back-stack stays the same.
		if(mCurLobby == eScene)
		{
			return;
		}

		string strPrevPrev = string.Empty;
		foreach (E_LOBBY_TYPE eval in mPrevLobby)
		{
			strPrevPrev += eval + " ->   ";
		}
		strPrevPrev += mCurLobby;

		// GAME uses the play camera and parents popups under the play panel manager. Every other
		// screen uses the lobby camera and the 0GUI root, so popups appear in the camera that is
		// active.
		if (eScene == E_LOBBY_TYPE.GAME)
		{
			m_pCamSwitch.OnPlayCamera(true);
			GlobalPopup.SetMyParent("UIpanalmgr_play");
		}
		else
		{
			m_pCamSwitch.OnPlayCamera(false);
			GlobalPopup.SetMyParent("0GUI");
		}

		//겹치는 부분이 있는지 검사합니다. 
		if (mPrevLobby.Contains(eScene))
		{
			// Removes entries from the end down to and including the first occurrence of the
			// target. For example, with stack [LOGIN, MAIN, OPTION], current SELECT_ADDRESS and
			// target MAIN, the index is 1, so entries 2 and 1 are removed, leaving [LOGIN]. The
			// screen being left is not pushed, so moving to a screen already on the stack works
			// like going back.
			for (int n = mPrevLobby.IndexOf(eScene), nCnt = mPrevLobby.Count - 1; nCnt >= n; nCnt--)
			{
				mPrevLobby.RemoveAt(nCnt);
			}
		}
		//겹치지 않는다면 이전 씬만 담아둡니다. 
		else
		{
			// For a new target, the screen being left is pushed unless it is listed in
			// mNotPrevList. For example, going from GAME to RESULT_ADV does not push GAME, so back
			// from the result skips the finished game.
			if (mNotPrevList.Contains(mCurLobby) == false)
			{
				mPrevLobby.Add(mCurLobby);
			}
		}


		// Computed from the screen being left, before mCurLobby is overwritten.
		// Disconnect_n_ReConnect and Available_InviteState read it to treat screens opened from
		// matching differently. SetPrevScene does not update it.
		if (mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM || mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND)
		{
			m_IsPrevSceneIsMultiMatching = true;
		}
		else
		{
			m_IsPrevSceneIsMultiMatching = false;
		}
		// mCurLobby must hold the new screen before RefreshCurDlg, which builds everything from
		// it.
		mCurLobby = eScene;
		RefreshCurDlg();

		mPanelMgr.Dismiss(UIPanelManager.MENU_DIRECTION.Forwards);
	}

	public void HideBottomMenu()
	{
		mPanelMgr.Dismiss(UIPanelManager.MENU_DIRECTION.Backwards);
	}

	/// <summary>
	/// After switching, the back-stack is replaced by [LOGIN, MAIN], so back from the new screen
	/// always reaches MAIN whatever path led there. If eScene is already current, SetCurScene
	/// returns early but the stack is still reset.
	/// </summary>
	public void SetCurSceneSettingMainPrevScene(E_LOBBY_TYPE eScene)
	{
		SetCurScene(eScene);
		mPrevLobby.Clear();
		mPrevLobby.Add(E_LOBBY_TYPE.LOGIN);
		mPrevLobby.Add(E_LOBBY_TYPE.MAIN);
	}

	/// <summary>
	/// Pops without going through SetCurScene. It does not switch the camera, re-parent popups,
	/// update m_IsPrevSceneIsMultiMatching or dismiss the panel manager. It needs at least one
	/// entry in mPrevLobby, and Remove deletes the first entry equal to the popped value.
	/// </summary>
	void SetPrevScene()
	{
		mCurLobby = mPrevLobby[mPrevLobby.Count - 1];
		ST<Util>.inst().Log("SetPrevScene : " + mCurLobby);
		mPrevLobby.Remove(mCurLobby);
		RefreshCurDlg();
	}

	public void GoPrevScene()
	{
		SetPrevScene();
	}

	/// <summary>
	/// Called on suspend and on quit, so a phone alarm is registered whenever the app leaves the
	/// foreground with the joy pot alarm option on.
	/// </summary>
	public void AddAlarm()
	{
		if(GlobalMyInfo.mJoypotAlarmOn == true )
		{
			JoySys.RegisterPhoneAlarm();
		}
	}
	public void ClearArlam()
	{
	}


	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	public void OnApplicationQuit()
	{
		// On quit, the multiplayer reconnector and the keep-alive are stopped before saving and
		// disconnecting, then the phone alarm is registered last.
		ST<Util>.inst().Log("-------------------------- OnApplicationQuit-------------------");

		MultiReConnector.Off();

		KeepAliver.Quit("Application Quit");
		Loading_Img.Release();
		GlobalMyInfo.Save("OnApplicationQuit");

		Loading_Img.OffAll(63);
		ST<G5_NetMgr>.inst().DisConnectRoutServer(5);
		ST<G5_NetMgr>.inst().DisConnectGameServer(5);
		AddAlarm();
	}

	/// <summary>
	/// Schedules a reconnect ReservedSecond_AutoConnect (3) seconds later instead of connecting at
	/// once. CheckWaitingTime_ReserveReConnect in Update checks the schedule each frame.
	/// </summary>
	void AutoReConnect()
	{
		ST<G5_NetMgr>.inst().ReConnect_Reserve(ReservedSecond_AutoConnect);
	}

	/// <summary>
	/// Drops both server connections and chooses a recovery path from the event and the current
	/// screen. It returns true when a popup now owns the flow and the loading images were turned
	/// off. It returns false when a reconnect was started or scheduled, when nothing was needed, or
	/// when there is no network. Callers include the keep-alive handling in Update and
	/// IsPopup_by3GCheck.
	/// </summary>
	public bool Disconnect_n_ReConnect( string ErrorMsg, eKeepAliveEvent _Event)
	{
		Loading_Img.OffAll(10);

		// bRet means schedule an automatic reconnect, bReConnect means reconnect manually at once,
		// and nStrID is the popup text id used by branches that show the generic message.
		bool bDelayConnect = false;
		bool bRet = false;
		bool bReConnect = true;
		int nStrID = 70000000;


		// Kick_Resume and Kick_Default schedule an automatic reconnect. Kick_Button clears
		// bReConnect. Kick_MaxDelay clears both flags and picks its message from fbUtil.IsWaiting.
		// Any other event keeps bReConnect true with the default message id.
		if (_Event == eKeepAliveEvent.Kick_Resume || _Event == eKeepAliveEvent.Kick_Default)
		{
			bRet = true;
			nStrID = 70000218;
		}
		else if(_Event == eKeepAliveEvent.Kick_Button)
		{
			bReConnect = false;
			nStrID = 70000006;
		}
		else if (_Event == eKeepAliveEvent.Kick_MaxDelay)
		{
			bRet = false;
			bReConnect = false;
			if (fbUtil.IsWaiting == true)
			{
				nStrID = 70000191;
			}
			else
			{
				nStrID = 70000000;
			}
		}
		ST<Util>.inst().Log("Disconnect_n_ReConnect()  " + ErrorMsg + ", Event:" + _Event 
							 + "\nfbUtil.IsWaiting :" + fbUtil.IsWaiting
							 + "\nIsTryOnline " + ST<G5_NetMgr>.inst().IsTryOnline
							 + "\nCurLobby : " + mCurLobby
							 + "\nMode : " + GlobalMyInfo.m_CurrentMode
							 + "\nReserveReConnect : " + bRet
							 + "\nReConnect :" + bReConnect
							 + "\nIsAuTo :" + fbUtil.m_IsAutoConnect
							 + "\nIsKeepAlive :" + KeepAliveEventor.IsOn
							);
		
		// Both connections are dropped before any screen check, so even the early no-network
		// return leaves the client disconnected.
		ST<G5_NetMgr>.inst().DisConnectRoutServer(6);
		ST<G5_NetMgr>.inst().DisConnectGameServer(6);
		
		// Multiplayer state is reset on every screen except the multiplayer lobby, which keeps it
		// for its own recovery.
		if (mCurLobby != E_LOBBY_TYPE.MULTI_LOBBY)
		{
			GlobalMyInfo.Initiailize_MultiProperty();
		}
		
		DestroyObj_Immediately("com_spin2");
		DestroyObj_Immediately("com_spin3");
		
		// Any pending scheduled reconnect is cancelled so the branches below start from a clean
		// schedule. The login screen keeps its wait-for-connection state, which LOGIN handles
		// itself.
		ST<G5_NetMgr>.inst().Cancel_ReserveReConnect(0);
		if (mCurLobby != E_LOBBY_TYPE.LOGIN)
		{
			ST<G5_NetMgr>.inst().TurnOff_WatingConnectSuccess(7);
		}

		// 무조건 연결 시도
		switch (mCurLobby)
		{
		// The multiplayer screens continue without a network so they can still show the popup that
		// returns to the multiplayer lobby. Every other screen stops here with false when there is
		// no network.
		case E_LOBBY_TYPE.RESULT_MULTI:
		case E_LOBBY_TYPE.MULTI_RANDOM:
		case E_LOBBY_TYPE.MULTI_FRIEND:
			break;
		default:
			if (ST<Util>.inst().Is_3G_or_WIFI() == false)
			{
				ST<Util>.inst().Log(" DNR Is_3G_or_WIFI() == false");
				return false;
			}
			break;
		}
		

		// Per-screen recovery. In GAME nothing beyond the disconnect happens, because Update sends
		// multiplayer play to KeepAlive_Kick_when_Multi instead of calling this method.
		switch (mCurLobby)
		{
		case E_LOBBY_TYPE.GAME:
			ST<Util>.inst().Log("GAME :: m_CurrentMode : " + GlobalMyInfo.m_CurrentMode ); 
			break;


		//////////////////////////////////////
		// 공용로비에서 실패시  메인으로 강제.
		case E_LOBBY_TYPE.MAIN:
			case E_LOBBY_TYPE.GUIDE:
			case E_LOBBY_TYPE.EMBLEM:
			case E_LOBBY_TYPE.OPTION:
			case E_LOBBY_TYPE.STAGE:
			case E_LOBBY_TYPE.MAP:
			case E_LOBBY_TYPE.WATING_NonStop:
			case E_LOBBY_TYPE.RESULT_ADV:
			case E_LOBBY_TYPE.RESULT_NonStop:
			case E_LOBBY_TYPE.STORY_ADV:
			case E_LOBBY_TYPE.STORY_NonStop:
			// Three-way choice for the common lobby screens. Example: Kick_Button on MAIN gives
			// bRet false and bReConnect false, so the message 70000006 is shown, but only when
			// fbUtil.m_IsAutoConnect is false. During auto-connect, no popup is shown and false is
			// returned.
			ST<Util>.inst().Log("DNR Current Lobby is : " + mCurLobby); 
			if (bRet == true)
			{
				AutoReConnect();
			}
			else if (bReConnect == true)
			{
				ST<G5_NetMgr>.inst().ManualReConnect(0);
			}
			else
			{
				if (fbUtil.m_IsAutoConnect == false)
				{
					GlobalPopup.Popup(nStrID);
					bDelayConnect = true;
				}
			}

			
			break;
		///////////////////////////////////
		// 창시작연결
		case E_LOBBY_TYPE.LOGIN:
			// The login screen always shows the popup and moves its controller to the failed
			// state. The cast holds because RefreshCurDlg creates a G5_OneLobbyLogin for LOGIN.
			ST<Util>.inst().Log("DNR  LOGIN : "); 
			GlobalPopup.Popup(nStrID); 
			bDelayConnect = true;
			((G5_OneLobbyLogin)m_pCurLobby).SetState_LoginFail();
			break;
		case E_LOBBY_TYPE.SELECT_ADDRESS:
			// Closing this popup returns to the previous screen through SetPrevScene, unless
			// auto-connect is running.
			if (fbUtil.m_IsAutoConnect == false)
			{
				GlobalPopup.Popup(nStrID, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_Prev));
				bDelayConnect = true;
			}
			break;
		////////////////////////////////////
		// 대전결과 처리
		case E_LOBBY_TYPE.RESULT_MULTI:
		case E_LOBBY_TYPE.MULTI_RANDOM:
		case E_LOBBY_TYPE.MULTI_FRIEND:
			// Any open popup is closed first so this one is not stacked behind it. Closing it
			// moves to the multiplayer lobby.
			GlobalPopup.Just_ShutDown();
			GlobalPopup.Popup(70000218 //"환경이 변경되었습니다. \n다시 접속해주세요.!"
							, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_MultiFind));
			bDelayConnect = true;
			break;
		///////////////////////////////////
		// 아이템 선택씬
		case E_LOBBY_TYPE.COIN_SHOP:
			// The coin shop reacts only to Kick_Button. Other events leave the shop open and
			// return false. The close target depends on whether the shop was opened from a
			// matching screen.
			if (_Event == eKeepAliveEvent.Kick_Button)
			{
				((G5_OneLobbyCoinShop)m_pCurLobby).Close_n_SetState_None();
				GlobalPopup.Just_ShutDown();
				bDelayConnect = true;
					
				if (m_IsPrevSceneIsMultiMatching == true)
				{
						
					GlobalPopup.Popup(70000218 //"환경이 변경되었습니다. \n다시 접속해주세요.!"
									, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_MultiFind));
				}
				else
				{
					GlobalPopup.Popup(70000218 //"환경이 변경되었습니다. \n다시 접속해주세요.!"
						, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_Prev));
				}
				// 강제 pop처리  이전창으로 강제.
			}
			break;

		//////////////////////////////////
		// 조이__ 끊겨도 진행
		case E_LOBBY_TYPE.JOYPOT:
		case E_LOBBY_TYPE.RANKING:
		case E_LOBBY_TYPE.GIFT:
		case E_LOBBY_TYPE.DART:
			// Screens opened from matching always return to the multiplayer lobby. Otherwise the
			// order is scheduled reconnect, manual reconnect, then popups. Example: Kick_MaxDelay
			// outside auto-connect with fbUtil.IsWaiting true shows nStrID (70000191), and with it
			// false shows 70000218; both close to the previous screen.
			if (m_IsPrevSceneIsMultiMatching == true)
			{

				GlobalPopup.Popup(nStrID
								, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_MultiFind));
				bDelayConnect = true;
			}
			else
			{
				if (bRet == true)
				{
					AutoReConnect();
				}
				else if (bReConnect == true)
				{
					ST<G5_NetMgr>.inst().ManualReConnect(1);
				}
				else if(_Event == eKeepAliveEvent.Kick_MaxDelay)
				{
					if (fbUtil.m_IsAutoConnect == false)
					{
						
						if(fbUtil.IsWaiting == true)
						{
							GlobalPopup.Popup(nStrID
											, ePopupStyle._JustClose
											, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_Prev)
											);
						}
						else
						{
							GlobalPopup.Popup(70000218 //"환경이 변경되었습니다. \n다시 접속해주세요.!"
								, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_Prev));
						}
						bDelayConnect = true;
					}
				}
				else 
				{
					GlobalPopup.Popup(70000218 //"환경이 변경되었습니다. \n다시 접속해주세요.!"
							, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_Prev));
					bDelayConnect = true;
				}
			}
			
			break;
		
		///////////////////////////////////
		// 멀티로비
		case E_LOBBY_TYPE.MULTI_LOBBY:
			// A Kick_MaxDelay in the multiplayer lobby drops any reserved screen change and,
			// outside auto-connect, replaces any open popup with its own. Kick_Resume and
			// Kick_Default schedule a reconnect, and every other event reconnects at once.
			if (_Event == eKeepAliveEvent.Kick_MaxDelay)
			{
				ClearReserveLoginNextAction(5);

				if (fbUtil.m_IsAutoConnect == false)
				{
					GlobalPopup.Just_ShutDown();
					GlobalPopup.Popup(nStrID);
					bDelayConnect = true;
				}
			}
			else if (bRet == true)
			{
				AutoReConnect();
			}
			else
			{
				ST<G5_NetMgr>.inst().ManualReConnect(2);
			}
			break;

		///////////////////////////////////
		// 기타
		default:
			// Reached only when mCurLobby is none of the screens listed above, for example NONE.
			// The guide overlay is ended first, then the same choice as the multiplayer lobby
			// follows without closing other popups.
			ST<Util>.inst().Log( ":: Default Lobby is : " + mCurLobby); 
			ST<G5_GuideMgr>.inst().G5_guide_ui_bt_end();
			if (_Event == eKeepAliveEvent.Kick_MaxDelay)
			{
				ClearReserveLoginNextAction(6);

				if (fbUtil.m_IsAutoConnect == false)
				{
					GlobalPopup.Popup(nStrID);
					bDelayConnect = true;
				}
			}
			else if (bRet == true)
			{
				AutoReConnect();
			}
			else
			{
				ST<G5_NetMgr>.inst().ManualReConnect(3);
			}
			break;
		}
		// When a popup took over, the loading images are turned off again so they cannot cover it.
		if (bDelayConnect == true)
		{
			Loading_Img.OffAll(11); 
		}
		
		return bDelayConnect;
	}

	/// <summary>
	/// Handles the return from background. It measures the gap, catches up the dart timer, resumes
	/// the joy system, drops sockets that survived a lost network, advances the multiplayer match
	/// timer, then picks a keep-alive action from the gap length.
	/// </summary>
	void Resume_Process()
	{
		mPauseOffTime = System.DateTime.Now;
		TimeSpan Gap = mPauseOffTime - mPauseOnTime;
		ST<Util>.inst().Log("[1] Resume Gap Min : " + Gap.TotalMinutes + " Sec : " + Gap.TotalSeconds);

		ClearArlam();
		// Must follow the assignment of mPauseOffTime above, because UpdateDartCount_PauseState
		// recomputes the gap from both pause times.
		UpdateDartCount_PauseState();
		JoySys.Pause(false);
		// 모바일일 경우 네트워크 끊김이 보이지 않기 때문에 강제로 디바이스 상태 확인.
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			// 유니티가 강제종료(상위앱에의해) 된 경우  Disconnet 체크가 안될수 있음...
			if (ST<G5_NetMgr>.inst().IsConnectGameServer() || ST<G5_NetMgr>.inst().IsConnectRoutServer())
			{
				// With no network but a socket still marked connected, both are closed here. A
				// multiplayer game that has not yet reached the Play state is released and sent
				// back to match finding with a popup.
				ST<Util>.inst().Log("[1.5] Airplain !!!!  so -> DisconnectServer ");
				Loading_Img.OffAll(64);
				ST<G5_NetMgr>.inst().DisConnectRoutServer(7);
				ST<G5_NetMgr>.inst().DisConnectGameServer(7);
				if (IsPlayingGameState_Multi() && GameStateMgr.State < GameStateMgr.eState.Play)
				{
					if (m_GameMain != null)
					{
						m_GameMain.Release_n_GoToMultiFind(true);
						GlobalPopup.Popup(70000154 //"네트워크 연결에 실패 하였습니다.\n잠시 후 다시 시도해주세요."
										 );
					}
				}
			}
		}
		// Gap만큼 옵션(타이머 혹은 아이템) 보정.
		if (IsPlayingGameState() && m_GameMain != null && GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
		{
			// Only a multiplayer match already in Play has its timer advanced by the background
			// time. For example, 30 s away calls UpdateTimer(30, true), so the match clock does
			// not stop while the app is in the background.
			if (GameStateMgr.State == GameStateMgr.eState.Play)
			{
				G5_GameUI.UpdateTimer((float)(Gap.TotalSeconds), true);
			}
		}
		// The login screen skips all keep-alive handling on resume.
		if (mCurLobby == E_LOBBY_TYPE.LOGIN)
		{
			ST<Util>.inst().Log("[3]Resume if (mCurLobby == E_LOBBY_TYPE.LOGIN)"); 
			return;
		}

		// After 600 s (10 minutes) or more away, Kick_ResumeOverGap is raised, and Update answers
		// it by disconnecting and popping back to MAIN. A shorter gap in multiplayer play turns
		// off KeepAliveEventor.IsOn and resends or restarts the keep-alive. Other screens get
		// Kick_Resume. The coin shop is exempt from both kicks.
		if (Gap.TotalSeconds >= 600)
		{
			if (mCurLobby != E_LOBBY_TYPE.COIN_SHOP)
			{
				KeepAliver.Kick(eKeepAliveEvent.Kick_ResumeOverGap);
			}
		}
		else if (IsPlayingGameState_Multi() == true)
		{
			KeepAliveEventor.IsOn = false;
			if (KeepAliver.IsAliveThread() == true)
			{
				KeepAliver.Send(1);
			}
			else
			{
				KeepAliver.StartThread();
			}
		}
		else
		{
			if (mCurLobby == E_LOBBY_TYPE.COIN_SHOP)
			{
			}
			else
			{
				KeepAliver.Kick(eKeepAliveEvent.Kick_Resume);
			}
		}

	}
	
	/// <summary>
	/// Stores the suspend time for the resume gap. It pauses only non-multiplayer games, since a
	/// multiplayer match keeps its timer, and saves player data while the app can still write.
	/// </summary>
	void Suspend_Process()
	{
		mPauseOnTime = System.DateTime.Now;
		//
		// 연결 종료가 되었는지 알기 어렵기 때문에 게임 Data 혹은 설정 변경 저장.
		//
		if (mCurLobby == E_LOBBY_TYPE.GAME && GlobalMyInfo.m_CurrentMode != Constants.eGameMode.Multi)
		{
			G5_Pause.Execute();
		}
		GlobalMyInfo.Save("OnApplicationPause");
		JoySys.Pause(true);
		AddAlarm();
	}
	
	/// <summary>
	/// Unity calls this with true on suspend and false on resume.
	/// </summary>
	void OnApplicationPause(bool _pause)
	{
		ST<Util>.inst().Log("-------------------------- OnApplicationPause -------------------" + _pause);
		// 초기화 되지 않은 상태에서 타이틀 누른경우 크래쉬 날수있다.
		if (m_IsInitialize == false)
		{
			return;
		}

		if ( _pause == true )
		{
			Suspend_Process();
		}
		else
		{
			Resume_Process();
		}
	}

	//------------------------------------------
	// Change Visibles
	//
	public void SetInvoke(Transform _pTransform)
	{
		UIBtnChangePanel pUiBtnChangePanel = _pTransform.GetComponent<UIBtnChangePanel>();
		if (pUiBtnChangePanel)
		{
			pUiBtnChangePanel.scriptWithMethodToInvoke = inst;
		}

		UIButton pUiButton = _pTransform.GetComponent<UIButton>();
		if (pUiButton)
		{
			pUiButton.scriptWithMethodToInvoke = inst;
		}

		UIStateToggleBtn pUiStateToggleBtn = _pTransform.GetComponent<UIStateToggleBtn>();
		if (pUiStateToggleBtn)
		{
			pUiStateToggleBtn.scriptWithMethodToInvoke = inst;
		}

		UIRadioBtn pUiRadioBtn = _pTransform.GetComponent<UIRadioBtn>();
		if (pUiRadioBtn)
		{
			pUiRadioBtn.scriptWithMethodToInvoke = inst;
		}

		for (int n = 0; n < _pTransform.childCount; ++n)
		{
			Transform pChild = _pTransform.GetChild(n);
			if (pChild)
			{
				SetInvoke(pChild);
			}
		}
	}

	//------------------------------------------
	// Create-Destory Object
	//
	public GameObject CreateObj_KeepPos(string strResPath, string PrefabName)
	{
		GameObject obj = (GameObject)Resources.Load(strResPath + PrefabName);

		if (obj == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(strResPath + " <-- 이거 없어!!! ");
			return null;
		}
		GameObject pObject = (GameObject)GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity);

		pObject.name = PrefabName; // for FindFunction
		pObject.transform.localPosition = obj.transform.position;
		pObject.transform.localEulerAngles = Vector3.zero;

		if (pObject.audio)
		{
			pObject.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}

		return pObject;
	}

	/// <summary>
	/// Resolves the parent by name first, reporting and returning null when it is not found, then
	/// defers to the Transform overload.
	/// </summary>
	public GameObject CreateObj_KeepPos(string strResPath, string PrefabName, string strParent)
	{
		GameObject pParent = GameObject.Find(strParent);
		if (pParent == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("CreateObj_KeepPos pParent== null  strResPath:" + strResPath + ",PrefabName : " + PrefabName + ", strParent :" + strParent);
			return null;
		}
		return CreateObj_KeepPos(strResPath, PrefabName, pParent.transform);
	}

	/// <summary>
	/// Parents the instance before copying the prefab's position into localPosition, so the
	/// position authored in the prefab becomes an offset under the parent. It then calls SetInvoke
	/// so all buttons in the new prefab call into this class. A missing prefab, a failed
	/// instantiation or a null parent is reported and returns null.
	/// </summary>
	public GameObject CreateObj_KeepPos(string strResPath, string PrefabName, Transform pParent)
	{
		GameObject obj = (GameObject)Resources.Load(strResPath + PrefabName);

		if (obj == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("CreateObj_KeepPos Resources.Load  strResPath:" + strResPath + ",PrefabName : " + PrefabName);
			return null;
		}
		GameObject pObject = (GameObject)GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity);

		if (pObject == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("CreateObj_KeepPos Instantiate  strResPath:" + strResPath + ",PrefabName : " + PrefabName);
			return null;
		}

		if (pParent == null)
		{
			
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("CreateObj_KeepPos pParent== null  strResPath:" + strResPath + ",PrefabName : " + PrefabName);
			return null;
		}
		pObject.transform.parent = pParent.transform;

		pObject.transform.localPosition = obj.transform.position;
		pObject.transform.localEulerAngles = Vector3.zero;

		pObject.name = PrefabName; // for FindFunction

		if (pObject.audio)
		{
			pObject.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}

		SetInvoke(pObject.transform);
		return pObject;
	}

	/// <summary>
	/// Uses the default local offset (0, 0, -0.3) under a parent found by name.
	/// </summary>
	public GameObject CreateObj(string strResPath, string strParent)
	{
		GameObject pParent = GameObject.Find(strParent);
		if (pParent == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("CreateObj pObj== null  strResPath:" + strResPath + ",strParent :" + strParent);
			return null;
		}
		return CreateObj(strResPath, pParent.transform, new Vector3(0, 0, -0.3f));
	}
	public GameObject CreateObj(string strResPath, Transform pParent)
	{
		return CreateObj(strResPath, pParent, new Vector3(0, 0, -0.3f));
	}

	public GameObject CreateObj(string strResPath, string strParent, Vector3 vLocalPos)
	{
		GameObject pParent = GameObject.Find(strParent);
		if(pParent == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(strParent + "<--is null !! Error!!");
			return null;
		}

		return CreateObj(strResPath, pParent.transform , vLocalPos);
	}

	/// <summary>
	/// Unlike CreateObj_KeepPos, it does not rename the instance, so it keeps Unity's "(Clone)"
	/// suffix, and it does not call SetInvoke. The instance takes the parent's rotation and gets
	/// vLocalPos both at creation and again after parenting, so the final local position is
	/// vLocalPos.
	/// </summary>
	public GameObject CreateObj(string strResPath, Transform pParent, Vector3 vLocalPos)
	{
		GameObject obj = (GameObject)Resources.Load(strResPath);

		if (obj == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(strResPath + " <-- 이거 없어!!! ");
			return null;
		}

		if (pParent == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(strResPath + " 부모없음");
			return null;
		}

		GameObject pObject = (GameObject)GameObject.Instantiate(obj, vLocalPos, pParent.rotation); // for mem

		if (pParent != null)
		{
			pObject.transform.parent = pParent;
		}

		pObject.transform.localPosition = vLocalPos;


		if(pObject.audio)
		{
			pObject.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}

		return pObject;
	}

	/// <summary>
	/// Same placement and mute rules as CreateObj, but it takes an already loaded object instead of
	/// a Resources path.
	/// </summary>
	public GameObject CreateObjInstantiate(GameObject obj, Transform pParent ,Vector3 vLocalPos )
	{
		GameObject pObject = (GameObject)GameObject.Instantiate(obj, vLocalPos, pParent.rotation); // for mem 

		if (pParent != null)
		{
			pObject.transform.parent = pParent;
		}

		pObject.transform.localPosition = vLocalPos;

		if (pObject.audio)
		{
			pObject.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}
		return pObject;
	}

	/// <summary>
	/// Destroys at the end of the frame, so the object can still be found by name until then.
	/// </summary>
	public void DestroyObj(GameObject obj)
	{
		if (obj != null)
		{
			GameObject.DestroyObject(obj);
			obj = null;
		}
	}
	// 이름변경및 래퍼런스 무시로 다시 사용 정리.
	public void DestroyObj_Immediately(string _str)
	{
		// Finds the first active object with the name and destroys it at once, so only one object
		// goes per call. Disconnect_n_ReConnect and the debug code use this to remove spinners and
		// buttons by name.
		GameObject pObj = GameObject.Find(_str);
		if( pObj != null)
		{
			GameObject.DestroyImmediate(pObj);
		}
	}

	public void DestroyObj_Immediately(GameObject obj)
	{
		if (obj != null)
		{
			GameObject.DestroyImmediate(obj);
			obj = null;
		}
	}

	/// <summary>
	/// Escape triggers back navigation on every screen except MAIN and LOGIN. In GAME it opens the
	/// pause menu only outside multiplayer, since a multiplayer match cannot be paused.
	/// </summary>
	void update_CancelKeyProcess()
	{
		if (Input.GetKeyUp(KeyCode.Escape) == false)
		{
			return;
		}

		switch (mCurLobby)
		{
		case E_LOBBY_TYPE.MAIN:
			break;
		case E_LOBBY_TYPE.GAME:
				if( GlobalMyInfo.m_CurrentMode != Constants.eGameMode.Multi)
				{
					G5_Pause.Enable(true);
				}
			break;
		case E_LOBBY_TYPE.LOGIN:
			break;
		default:
			GoPrevScene();
			Close_GuideByRule();
			break;
		}
	}
	/// <summary>
	/// Runs when the invite popup closes. Acceptance requires emblem 16 and an invite younger than
	/// 60 s; for example, an invite stamped at time T and accepted at T+65 s is rejected. On the
	/// invite's channel it asks to join the room directly. On another channel it drops both
	/// connections, reconnects to that channel as a friend entry and, on success, shows an
	/// unlimited loading image.
	/// </summary>
	public void OnClosePopupInvite(bool bRet)
	{
		if (bRet == true)
		{
			//친목카드체크
			bool bEmblem16 = GlobalMyInfo.isHaveEmblem(16);
			if (bEmblem16 == false)
			{
				GlobalPopup.Popup(70000174 //"초대를 수락할 수 없습니다.\n\"동\"에 살지 않아도 초대할 수 있는 카드가 필요합니다."
								);
				return;
			}

			//현재 시간 계산후 60초 넘으면 중지.
			TimeSpan gap = DateTime.Now - GlobalMyInfo.m_Invite._Time;
			if (gap.TotalSeconds >= 60)
			{
				GlobalPopup.Popup(70000242 //"초대 유효 시간이 지나 초대시 방으로 이동할 수 없습니다.\n다시 초대해주세요."
								); 
				return;
			}

			string hostName = GlobalMyInfo.m_Invite.Host_Name;
			long hostNumber = GlobalMyInfo.m_Invite.Host_MemberNo;
			string Name =  GlobalMyInfo.m_NickName;
			long MemberNo =  GlobalMyInfo.m_MemberNo;

			// 방이있다.
			if (GlobalMyInfo.m_ChannelID == GlobalMyInfo.m_Invite.Channel_ID)
			{
				ST<G5_NetMgr>.inst().SendREQ_INSERT_FRIEND_GAMEROOM(GlobalMyInfo.m_Invite.Room_ID);
			}
			else
			{
				ST<G5_NetMgr>.inst().DisConnectRoutServer(9);
				ST<G5_NetMgr>.inst().DisConnectGameServer(8);
				bool bRet1 = ST<G5_NetMgr>.inst().ReConnectGameServer((ushort)GlobalMyInfo.m_Invite.Channel_ID
												, REQ_GAME_CONNECTION.eInsertType.INSERT_TYPE_FRIEND);
				if (bRet1 == true)
				{
					Loading_Img.On_Unlimit(4);
				}
				else
				{
					GlobalPopup.Popup(70000000);
				}
			}
		}
	}
	
	/// <summary>
	/// Per-frame order: utilities, then incoming packets, then the game scene or screen controller
	/// update, then timers, then keep-alive events and the reconnect schedule, with the Escape key
	/// handled last. The joy system is updated only outside JOYPOT and GAME.
	/// </summary>
	void Update()
	{
		fbUtil.update();
		Loading_Img.update();
		Connect_Img.update();
		// 조이 포트 팝업 예외 처리
		if (mCurLobby != E_LOBBY_TYPE.JOYPOT && mCurLobby != E_LOBBY_TYPE.GAME)
		{
			JoySys.Update(false);
		}

		// for recv Packet
		ST<G5_NetMgr>.inst().Process();
		if (ST<G5_NetMgr>.inst().IsConnectRoutServer())
		{
			ST<G5_NetMgr>.inst().UpdateRoutServerPacket();
		}
		// Called once per frame, so this method delivers the single packet it returns. In GAME the
		// packet goes only to m_GameMain and is dropped if that is null; on other screens it goes
		// to the controller.
		PACKET pPacket = ST<G5_NetMgr>.inst().UpdateGameServerPacket();
		if (pPacket != null)
		{

			if (mCurLobby == E_LOBBY_TYPE.GAME)
			{
				if (m_GameMain != null)
				{
					m_GameMain.NetworkUpdate(ref pPacket);
				}
			}
			else if (m_pCurLobby != null)
			{
				m_pCurLobby.NetworkUpdate(ref pPacket);
			}
		}

		// Only one of these updates runs with effect in GAME, because RefreshCurDlg leaves
		// m_pCurLobby null there.
		if (mCurLobby == E_LOBBY_TYPE.GAME)
		{
			if (m_GameMain != null)
			{
				m_GameMain.Update2();
			}
		}
		if (m_pCurLobby != null)
		{
			m_pCurLobby.Update();
		}

		CalculateDartChargeTime();

		// Dart time is refreshed on the same screens where RefreshCurDlg shows mMyInfo.
		switch (mCurLobby)
		{
		case E_LOBBY_TYPE.MAIN:
		case E_LOBBY_TYPE.STAGE:
		case E_LOBBY_TYPE.MAP:
		case E_LOBBY_TYPE.WATING_NonStop:
		case E_LOBBY_TYPE.RESULT_ADV:
		case E_LOBBY_TYPE.RESULT_NonStop:
		case E_LOBBY_TYPE.RESULT_MULTI:
		case E_LOBBY_TYPE.MULTI_LOBBY:
		case E_LOBBY_TYPE.MULTI_RANDOM:
		case E_LOBBY_TYPE.MULTI_FRIEND:
			mMyInfo.UpdateDartTime();
			break;
		default:
			break;
		}

		G5_Pause.Update();
		G5_ItemShop.Update();

		// 게임만 연결에 문제 생길수 있기 때문에 예외 처리. 
		if (IsPlayingGameState_Multi() == true)
		{
			MultiReConnector.Update();
		}

		//---------------------------------------
		// Call KeepAlive
		//
		eKeepAliveEvent akKeepAliveEvent = KeepAliveEventor.popEvent();

		// Handles one keep-alive event per frame. Kick_ResumeOverGap disconnects, and outside
		// LOGIN, MAIN and GAME it resets multiplayer state and shows a popup that returns to MAIN.
		// Any other event during multiplayer play goes to KeepAlive_Kick_when_Multi, and in every
		// other case to Disconnect_n_ReConnect.
		switch (akKeepAliveEvent)
		{
		case eKeepAliveEvent.None:
			break;
		default:
			ST<Util>.inst().Log("KeepAliveEventor.popEvent() : " + akKeepAliveEvent + ",CurLobby : " + mCurLobby + ", Mode : " + GlobalMyInfo.m_CurrentMode);
			if (akKeepAliveEvent == eKeepAliveEvent.Kick_ResumeOverGap)
			{
				Loading_Img.OffAll(65);
				ST<G5_NetMgr>.inst().DisConnectRoutServer(10);
				ST<G5_NetMgr>.inst().DisConnectGameServer(9);
				switch (mCurLobby)
				{
				case E_LOBBY_TYPE.LOGIN:
				case E_LOBBY_TYPE.MAIN:
					break;
				case E_LOBBY_TYPE.GAME:
					break;
				default:
					GlobalMyInfo.Initiailize_MultiProperty();
					GlobalPopup.Popup(70000233
									, ePopupStyle._JustClose, new PopupInfo.OnCloseCallBack(CallBack_Move_Scene_Main));
					break;
				}
			}
			else if (IsPlayingGameState_Multi() == true)
			{
				KeepAlive_Kick_when_Multi();		
			}
			else
			{
				Disconnect_n_ReConnect(" KeepAliver's ", akKeepAliveEvent);
			}
			break;
		}
		//---------------------------------------
		ST<G5_NetMgr>.inst().CheckWaitingTime_ReserveReConnect();

		update_CancelKeyProcess();
		__DebugTest();
	}
	 // 로긴큐에서 끊김이 처리되고 메시지도 처리되기 때문에 이 부분은 큐에서 처리하게 해야한다.
	void KeepAlive_Kick_when_Multi()
	{
		// Decides whether a multiplayer match can be rejoined. If the timer has ended or the
		// remaining count has reached 0, the match is treated as over: the client flags an
		// abnormal exit, disconnects and clears queued game commands. With no network, or when
		// reconnecting to the same channel fails, MultiReConnector is turned on, and Update drives
		// it each frame during multiplayer play.
		ST<Util>.inst().Log("---KeepAlive_Kick_when_Multi");
		Loading_Img.OffAll(12);
		if (G5_GameUI.IsTimerEnd() == true)
		{
			ST<Util>.inst().Log(":: G5_GameUI.IsTimerEnd()");
			ST<G5_NetMgr>.inst().DisConnectRoutServer(11);
			ST<G5_NetMgr>.inst().DisConnectGameServer(10);
			GlobalMyInfo.Set_IsAbnormalGameExit(true, 2);
			GlobalPopup.Just_ShutDown();

			if (m_GameMain != null)
			{
				m_GameMain.PushCommand_Clear();
			}
			return;
		}
		uint _CurrentRemainCount = G5_BlockMgr.get_RemainCountUntilGoal();
		if (_CurrentRemainCount == 0)
		{
			ST<Util>.inst().Log(":: if (_CurrentRemainCount == 0)");
			ST<G5_NetMgr>.inst().DisConnectRoutServer(12);
			ST<G5_NetMgr>.inst().DisConnectGameServer(11);
			GlobalMyInfo.Set_IsAbnormalGameExit(true, 3);
			GlobalPopup.Just_ShutDown();

			if (m_GameMain != null)
			{
				m_GameMain.PushCommand_Clear();
			}
			return;
		}
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			ST<Util>.inst().Log(" :: Is_3G_or_WIFI() == false");
			MultiReConnector.On();
			return;
		}

		bool bRet= ST<G5_NetMgr>.inst().ReConnectGameServer(GlobalMyInfo.m_ChannelID
														, REQ_GAME_CONNECTION.eInsertType.INSERT_TYPE_GAME );
		ST<Util>.inst().Log(" :: IsConnect " + bRet);
		if (bRet == false)
		{
			MultiReConnector.On();
			return;
		}
	}
	/// <summary>
	/// Relies on CreateObj_KeepPos renaming the instance to its prefab name.
	/// </summary>
	public GameObject GetCurDlg()
	{
		return GameObject.Find(m_dlgs[(int)mCurLobby]);
	}

	//------------------------------------------
	// BottomToSide Button
	//
	public void RefreshCurDlg()
	{
		// The old controller is cleared, then memory is collected and unreferenced assets are
		// unloaded before the next screen loads.
		if(m_pCurLobby != null)
		{
			m_pCurLobby.Clear();
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
		}

		if ( m_GameMain != null )
        {			
			// Any game scene is released and set to null, which is why PlayAdventure and
			// PlayNonstop create their scene only after SetCurScene.
			m_GameMain.Release( 7 );
			m_GameMain = null;
			System.GC.Collect();
        }

		// Every named screen prefab is destroyed, not only the previous one, so stray screens from
		// earlier transitions are removed too. The destroy happens at the end of the frame.
		for (int n = 0; n < (int)E_LOBBY_TYPE.COUNT; n++)
		{
			DestroyObj(GameObject.Find(m_dlgs[n]));
		}
		G5_GuideMgr kGuideMgr = ST<G5_GuideMgr>.inst();

		// The prefab source depends on the screen. GAME loads under the play panel manager and the
		// two story screens load from 1title/. GUIDE loads nothing here, and all other screens
		// load from the panel prefab folder under UIpanalmgr.
		if (mCurLobby == E_LOBBY_TYPE.GAME)
		{
			CreateObj_KeepPos("UI_data/prefab/G5_panel/", m_dlgs[(int)mCurLobby], "UIpanalmgr_play");
		}
		else if(mCurLobby == E_LOBBY_TYPE.STORY_ADV || mCurLobby == E_LOBBY_TYPE.STORY_NonStop)
		{
			CreateObj_KeepPos("1title/", m_dlgs[(int)mCurLobby], "UIpanalmgr");
		}
		else if (mCurLobby != E_LOBBY_TYPE.GUIDE)
		{
			CreateObj_KeepPos("UI_data/prefab/G5_panel/", m_dlgs[(int)mCurLobby], "UIpanalmgr");
		}

		//---!!! 가이드는 따로 로딩 하기때문에 여기에 추가 하면 안됨
		//---!!! 해당 이벤트 이 함수 에서 호출 하면 함수를 재진입한다.

		// BackGroundObject --
		switch (mCurLobby)
		{
		// GAME swaps in the game background and music. Story screens silence both music objects
		// and leave the backgrounds as they were. Every other screen uses the lobby background and
		// music, and music plays only when the BGM option is on.
		case E_LOBBY_TYPE.GAME:
			mLobbyBack.SetActiveRecursively(false);
			mGameBack.SetActiveRecursively(true);
			mGameBgm.SetActiveRecursively(GlobalMyInfo.mBgmOn);
			break;
		case E_LOBBY_TYPE.STORY_ADV:
		case E_LOBBY_TYPE.STORY_NonStop:
			mGameBgm.SetActiveRecursively(false);
			mLobbyBgm.SetActiveRecursively(false);
			break;
		default:
			mGameBack.SetActiveRecursively(false);
			mLobbyBack.SetActiveRecursively(true);
			mLobbyBgm.SetActiveRecursively(GlobalMyInfo.mBgmOn);
			break;
		}
		//--

		// BottomMenu --
		switch (mCurLobby)
		{
		// The bottom buttons appear only on the screens in the default branch, such as MAIN,
		// STAGE, MAP, WATING_NonStop and MULTI_LOBBY, and the expanded background always starts
		// closed there.
		case E_LOBBY_TYPE.LOGIN:
		case E_LOBBY_TYPE.GUIDE:
		case E_LOBBY_TYPE.EMBLEM:
		case E_LOBBY_TYPE.JOYPOT:
		case E_LOBBY_TYPE.RANKING:
		case E_LOBBY_TYPE.COIN_SHOP:
		case E_LOBBY_TYPE.OPTION:
		case E_LOBBY_TYPE.GIFT:
		case E_LOBBY_TYPE.DART:
		case E_LOBBY_TYPE.SELECT_ADDRESS:
		case E_LOBBY_TYPE.GAME:
		case E_LOBBY_TYPE.RESULT_ADV:
		case E_LOBBY_TYPE.RESULT_NonStop:
		case E_LOBBY_TYPE.RESULT_MULTI:
		case E_LOBBY_TYPE.MULTI_RANDOM:
		case E_LOBBY_TYPE.MULTI_FRIEND:
		case E_LOBBY_TYPE.STORY_ADV:
		case E_LOBBY_TYPE.STORY_NonStop:
			m_Button_BottomParent.SetActiveRecursively(false);
			m_Button_BottomMenu.SetActiveRecursively(false);
			break;
		default:
			m_Button_BottomParent.SetActiveRecursively(true);
			m_Button_BottomMenu.SetActiveRecursively(true);
			m_BackGround_BottomMenu.SetActiveRecursively( false );
			break;
		}
		//--
		switch (mCurLobby)
		{
		// Exclamation markers are refreshed on every screen except LOGIN, MAIN and DART.
		case E_LOBBY_TYPE.LOGIN:
		case E_LOBBY_TYPE.MAIN:
		case E_LOBBY_TYPE.DART:
			break;
		default:
			RefreshExclmataionMark();
			break;
		}

		// Mini Map--
		switch (mCurLobby)
		{
		case E_LOBBY_TYPE.MAIN:
		case E_LOBBY_TYPE.STAGE:
		case E_LOBBY_TYPE.MAP:
		case E_LOBBY_TYPE.WATING_NonStop:
		case E_LOBBY_TYPE.RESULT_ADV:
		case E_LOBBY_TYPE.RESULT_NonStop:
		case E_LOBBY_TYPE.RESULT_MULTI:
		case E_LOBBY_TYPE.MULTI_LOBBY:
		case E_LOBBY_TYPE.MULTI_RANDOM:
		case E_LOBBY_TYPE.MULTI_FRIEND:
			mMyInfo.Show(true);
			break;
		default:
			mMyInfo.Show(false);
			break;
		}
		//--

		//
		switch (mCurLobby)
		{
		// Builds the controller for the new screen. GAME falls to the default case and gets null,
		// because m_GameMain drives play. MULTI_LOBBY also sets the mode to Multi. The many button
		// handlers that cast m_pCurLobby depend on this mapping, so a cast is valid only while its
		// screen is current.
		case E_LOBBY_TYPE.LOGIN:
			m_pCurLobby = new G5_OneLobbyLogin();
			break;
		case E_LOBBY_TYPE.MAIN:
			m_pCurLobby = new G5_OneLobbyMain();
			break;
		case E_LOBBY_TYPE.SELECT_ADDRESS:
			m_pCurLobby = new G5_OneLobbyAddress();
			break;
		case E_LOBBY_TYPE.RANKING:
			m_pCurLobby = new G5_OneLobbyRanking();
			break;
		case E_LOBBY_TYPE.EMBLEM:
			m_pCurLobby = new G5_OneLobbyEmblem();
			break;
		case E_LOBBY_TYPE.GUIDE:
			m_pCurLobby = new G5_OneLobbyGuide();
			break;
		case E_LOBBY_TYPE.JOYPOT:
			m_pCurLobby = new G5_OneLobbyJoypot();
			break;
		case E_LOBBY_TYPE.STAGE:
			m_pCurLobby = new G5_OneLobbyStage();
			break;
		case E_LOBBY_TYPE.MAP:
			m_pCurLobby = new G5_OneLobbyMap();
			break;
		case E_LOBBY_TYPE.RESULT_ADV:
			m_pCurLobby = new G5_OneLobbyResult();
			break;
		case E_LOBBY_TYPE.MULTI_LOBBY:
			m_pCurLobby = new G5_OneLobbyMultiLobby();
			GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Multi;
			break;
		case E_LOBBY_TYPE.MULTI_FRIEND:
			m_pCurLobby = new G5_OneLobbyMultiFriend();
			break;
		case E_LOBBY_TYPE.MULTI_RANDOM:
			m_pCurLobby = new G5_OneLobbyMultiRandom();
			break;
		case E_LOBBY_TYPE.RESULT_MULTI:
			m_pCurLobby = new G5_OneLobbyMultiResult();
			break;
		case E_LOBBY_TYPE.RESULT_NonStop:
			m_pCurLobby = new G5_OneLobbyDungeonResult();
			break;
		case E_LOBBY_TYPE.WATING_NonStop:
			m_pCurLobby = new G5_OneLobbyDungeonStart();
			break;
		case E_LOBBY_TYPE.OPTION:
			m_pCurLobby = new G5_OneLobbyOption();
			break;
		case E_LOBBY_TYPE.COIN_SHOP:
			m_pCurLobby = new G5_OneLobbyCoinShop();
			break;
		case E_LOBBY_TYPE.DART:
			m_pCurLobby = new G5_OneLobbyDart();
			break;
		case E_LOBBY_TYPE.GIFT:
			m_pCurLobby = new G5_OneLobbyGift();
			break;
		case E_LOBBY_TYPE.STORY_ADV:
			m_pCurLobby = new G5_OneLobbyStory();
			break;
		case E_LOBBY_TYPE.STORY_NonStop:
			m_pCurLobby = new G5_OneLobbyDungeonStory();
			break;
		default:
			m_pCurLobby = null;
			break;
		}

		if (m_pCurLobby != null)
		{
			// Start runs after the prefab above exists, so the controller can find its objects.
			m_pCurLobby.Start();
		}

		ST<FriendList>.inst().Hide();
	}

	/// <summary>
	/// Checks the network, then requires emblem 24 before opening the joy pot. When already
	/// connected, it shows the loading image, which then calls SetCurScene(JOYPOT). Otherwise
	/// Connect_Img starts a manual connection that targets JOYPOT.
	/// </summary>
	void ShowJoyPotMenu()
	{
		// 3G 체크
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053); //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
			return;
		}
		// 설치 체크.
		if (GlobalMyInfo.mMyEmblems.HasEmblem(24) == false)
		{
			GlobalPopup.Popup(70000111);
			return;
		}

		// 접속에 성공했으면 다음 창 실행
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == true)
		{
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.JOYPOT);
		}
		else
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.JOYPOT, 2);
		}
	}

	//-#_debug--------------------------
	//
	void __test0()
	{
		// Debug button handlers. __test0 and __test1 turn test mode on or off, and every handler
		// removes all four buttons.
		ST<Util>.inst().IsTest = true;
		RemoveTestButtonAll();
	}
	
	void __test1()
	{
		ST<Util>.inst().IsTest = false;
		RemoveTestButtonAll();
	}
	void __test2()
	{
		RemoveTestButtonAll();
	}
	void __test3()
	{
		RemoveTestButtonAll();
	}
	// testMisc =============
	void RemoveTestButtonAll()
	{
		// Removes the four debug buttons named __test0 to __test3, one destroy per name.
		for (int n = 0; n < 4; ++n)
		{
			string strTest = "__test" + n;
			DestroyObj_Immediately( strTest );
		}
	}
	/// <summary>
	/// Creates four debug buttons from prefabs named __test0 to __test3 at the Resources root. Each
	/// button's methodToInvoke is its own name, so button n calls __test n on inst.
	/// </summary>
	void __Create_DebugButton()
	{
		RemoveTestButtonAll();

		for (int n = 0; n < 4; ++n)
		{
			string strTest = "__test" + n;
			GameObject pObj = CreateObj_KeepPos( string.Empty
											   , strTest);
			pObj.transform.Translate(new Vector3(0, 0, 10));

			Quaternion qtr = pObj.transform.localRotation;
			qtr.y = 180.0f;
			pObj.transform.localRotation = qtr;
			UIButton pButton = pObj.GetComponent<UIButton>();
			pButton.scriptWithMethodToInvoke = inst;
			pButton.methodToInvoke = strTest;
			pObj.name = strTest;
		}
	}

	//----------------
	// Button Callback
	//
	public void OnLogin_byFaceBook()
	{
		// On the login screen, the controller moves to its connect state. Elsewhere the route
		// server is started directly, and if that fails outside auto-connect, a popup is shown and
		// the item shop is released.
		ST<Util>.inst().Log("OnLogin_byFaceBook ---- curLobby : " + mCurLobby);
		if(mCurLobby == E_LOBBY_TYPE.LOGIN)
		{
			((G5_OneLobbyLogin)m_pCurLobby).SetState_TrytoConnectServer();
		}
		else
		{
			bool bRet = ST<G5_NetMgr>.inst().Start_Rout_Server();
			if (bRet == false)
			{
				if (fbUtil.m_IsAutoConnect == false)
				{
					GlobalPopup.Popup(70000000);
					G5_ItemShop.Release(false);
				}
			}
		}
	}
	public void OnLoginFailed_byFaceBook(byte btCaller)
	{
		// Loading images are turned off on every screen, but only the login screen changes state.
		ST<Util>.inst().Log("OnLoginFailed_byFaceBook: " + btCaller);
		Loading_Img.OffAll(13);
		if (mCurLobby == E_LOBBY_TYPE.LOGIN)
		{
			
			((G5_OneLobbyLogin)m_pCurLobby).SetState_LoginFail();
		}
		else
		{
			
		}
	}

	public void __WhoCare(FriendInfo SelFriend)
	{
		Debug.Log("wc :  CallBack : " + SelFriend.Name + ",memberNo : " + SelFriend.MemberNo);
	}
	// Event ---------------- for recv Packet 페킷처리는 FSM을 쓰자 -------------

	
	void __DebugTest()
	{
		// Runs only while logging is enabled. Keys trigger a reset to login, a Default keep-alive
		// kick and friend-list tests, and a right click skips the current story. The J key works
		// only inside the editor.
		if (ST<Util>.inst().IsLoging == false)
		{
			return;
		}

		if (Input.GetKeyUp(KeyCode.L))
		{
			ST<Util>.inst().Reset_n_PopUp_n_MoveLoginScene(true);
		}


		if (Input.GetKeyUp(KeyCode.D))
		{
			KeepAliver.Kick(eKeepAliveEvent.Kick_Default);
		}

		if (Input.GetKeyUp(KeyCode.F))
		{
			ST<Util>.inst().Log("FFFFFFFFFFF");
			Friends.__test();
			ST<Util>.inst().Log("FFFFFFFFFFF Count :" + Friends.GetCount());
			RankMgr_Friends.Checking_ByServer();
		}
		if (Input.GetKeyUp(KeyCode.G))
		{
			ST<Util>.inst().Log("GGGGGGG");
			ST<FriendList>.inst().Hide();
		}
		if ( Input.GetKeyUp(KeyCode.H))
		{
			ST<Util>.inst().Log("HHHHHHHH");
			ST<FriendList>.inst().OnViewNext();
		}
		if (Input.GetMouseButtonUp(1))
		{
			switch (mCurLobby)
			{
			case E_LOBBY_TYPE.STORY_ADV:
				((G5_OneLobbyStory)m_pCurLobby).Skip();
				break;
			case E_LOBBY_TYPE.STORY_NonStop:
				((G5_OneLobbyDungeonStory)m_pCurLobby).Skip();
				break;
			case E_LOBBY_TYPE.SELECT_ADDRESS:
				break;
			case E_LOBBY_TYPE.OPTION:
				break;
			}
			
		}

	
		if (Application.isEditor == false)
		{
			return;
		}

		if (Input.GetKeyUp(KeyCode.J))
		{
			IMyJoy kJoy = JoySys.GetCurLineJoy();
			if(kJoy == null)
			{
				return;
			}

			((MySeed)kJoy).__DebugTest(1);

			if (mCurLobby == E_LOBBY_TYPE.JOYPOT)
			{
				((G5_OneLobbyJoypot)m_pCurLobby).mCurJoyDlg.RefreshSeedLevelView((MySeed)kJoy);
			}
		}
	}

	//============================================================
	// 버튼 콜백.
	//
	/// <summary>
	/// 조이포트  관련 배너 클릭시
	/// </summary>
	public void G5_grademoney_ui_bt_joy()
	{
		// 대전은 조이포트 눌러서 메인으로 이동하면 서로 문제가 있기 때문에 막음.
		if (mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND)
		{
			// Friend matching always blocks the joy pot. Random matching blocks it only while the
			// player is in the ready state, and the multiplayer result screen blocks it.
			// Everywhere else ShowJoyPotMenu runs its own checks.
			GlobalPopup.Popup(70000157//"매칭중에는 조이 포트로 이동할 수 없습니다. "
							);
		}
		else if(mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM)
		{
			if (((G5_OneLobbyMultiRandom)m_pCurLobby).IsReadyState() == true)
			{
				GlobalPopup.Popup(70000171 //"중복으로 신청할 수 없습니다. 매칭을 취소해주세요."
								);
			}
			else
			{
				ShowJoyPotMenu();
			}
		}
		else if(mCurLobby == E_LOBBY_TYPE.RESULT_MULTI)
		{
			GlobalPopup.Popup( 70000177 //"게임을 재시작 할 수 없습니다. 메인메뉴에서 이동해주세요."
							);
		}
		else
		{
			ShowJoyPotMenu();
		}
	}

	/// <summary>
	/// The adventure story opens only on the first run, when it has not been shown and experience
	/// is 0. The flag is set before loading, so it shows once. The preload, the Adventure mode and
	/// cleared equipment are set in the same call that starts loading.
	/// </summary>
	public void G5_run_adv()
	{
		if (GlobalMyInfo.m_IsOpenAdvStory == false && GlobalMyInfo.mExp == 0)
		{
			GlobalMyInfo.m_IsOpenAdvStory = true;
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.STORY_ADV);
		}
		else
		{
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.STAGE);
		}

		ST<PreLoadMgr>.inst().Initialize();
		G5_BlockMgr.PreLoad();
		GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Adventure; // ShowTimeUp Activate true 됨.
		GlobalMyInfo.Clear_EquipItem(true);
	}

	//-- 각 로비 콜백.
	public void G5_main_ui_bt_adv()
	{
		//접속되어 있을때
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == true)
		{
			// 어드벤처 맵 로드
			if (GlobalMyInfo.m_AdvMapLoad.eAdventureMapLoad == AdventureMapLoad.ADVENTURE_MAP_LOAD_TYPE.AMT_NONE)
			{
				// 로딩시작
				GlobalMyInfo.m_AdvMapLoad.bOnlyAdventureMapLoad = true;
				// When connected and the adventure map is not yet loaded, the map info is
				// requested and a loading image is shown; this press does not open the adventure
				// itself.
				Loading_Img.On_TargetType(LoadingData.eLoadTargetType.LTT_ADV_MAP_LOAD);
				ST<G5_NetMgr>.inst().SendREQ_ADVENTURE_MAP_INFO(0);
			}
			// 로딩 중이 아니면 진행
			else if (GlobalMyInfo.m_AdvMapLoad.eAdventureMapLoad != AdventureMapLoad.ADVENTURE_MAP_LOAD_TYPE.AMT_LOAD_BEGIN)
			{
				// While the map load is in progress (AMT_LOAD_BEGIN) the press is ignored. Once it
				// is loaded, the adventure opens.
				G5_run_adv();
			}

		}
		else
		{
			// Offline, the adventure opens without requesting the map.
			G5_run_adv();
		}
	}

	/// <summary>
	/// The multiplayer mode, preloads and cleared equipment are set before connecting, so they are
	/// in place whichever path reaches MULTI_LOBBY.
	/// </summary>
	void G5_main_ui_bt_multi()
	{
		// ▷▷▷ 1. 3G 안터짐 체크 ◁◁◁
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							 );
    		return;
		}
		// ▷▷▷ 2. 레벨 체크는 게임서버접속(번들 체크 팝업 보여줌)후 체크 ◁◁◁

		// ▷▷▷ 3. 멀티 데이터 리셋 로비에들어갈경우 이전 체크해야 할수 주의 ◁◁◁	
		GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Multi;
		ST<PreLoadMgr>.inst().Initialize();
		G5_BlockMgr.PreLoad();
		GlobalMyInfo.Clear_EquipItem(true);
		// ▷▷▷ 4. 게임 서버 접속 시킴 ◁◁◁
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.MULTI_LOBBY, 3);
			// 이후는 Loading Image callBack함수에 ... 콜백으로 넘어감......
		}
		// ▷▷▷ 5. 이미 접속되어 있는경우 LoadingImage 돌려서 넘어감 ◁◁◁ 
		else 
		{
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.MULTI_LOBBY);
		}
	}
	public void G5_main_ui_bt_dun()
	{
		// Nonstop mode needs no connection check here. It preloads, sets the mode and opens the
		// waiting screen through the loading image.
		ST<PreLoadMgr>.inst().Initialize();
		G5_BlockMgr.PreLoad();
		GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Nonstop;
		Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.WATING_NonStop);
		GlobalMyInfo.Clear_EquipItem(true);
	}

	void OnEmblemPrevScene()
	{
		GoPrevScene();
	}

	void G5_emblem_ui_img_popup()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).G5_emblem_ui_img_popup();
	}

	void emblum_null()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).G5_emblem_ui_img_popup();
	}

	/// <summary>
	/// Jumps straight to MAIN without the loading image.
	/// </summary>
	void G5_guide()
	{
		SetCurScene(E_LOBBY_TYPE.MAIN);
	}

	void G5_sistemPopup()
	{
		GlobalPopup.Click();
	}

	void G5_sistemPopup1()
	{
		G5_sistemPopup();
	}

	/// <summary>
	//스테이지 선택 뒤로가기
	/// </summary>
	void OnClickStageBack()
	{
		// Returns to MAIN through the loading image, while the map back button goes to STAGE
		// directly.
		Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.MAIN);
	}

	void G5_adv_map_ui_bt_prevScene()
	{
		SetCurScene(E_LOBBY_TYPE.STAGE);
	}

	/// <summary>
	/// SetCurScene must come first. Its RefreshCurDlg releases and nulls any existing m_GameMain,
	/// so a scene created before it would be released at once. The same path starts multiplayer
	/// games, as the log branch shows.
	/// </summary>
	public void PlayAdventure()
	{
		SetCurScene(E_LOBBY_TYPE.GAME);
		if(GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure)
		{
			ST<Util>.inst().Log("__________________________Play_Adventure_____My UID : " + GlobalMyInfo.m_UID + "__________________");
		}else
		{
			ST<Util>.inst().Log("__________________________Play_Multi________My UID : " + GlobalMyInfo.m_UID + "________________");
		}
		m_GameMain = new G5_PlayScene();
		m_GameMain.Start2();
	}

	/// <summary>
	/// Map buttons call these handlers by method name, so each name must match its button. Each
	/// handler passes the code in its name to the map controller, and the cast requires MAP to be
	/// the current screen.
	/// </summary>
	void Map_50110000()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110000);
	}
	void Map_50110001()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110001);
	}
	void Map_50110002()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110002);
	}
	void Map_50110003()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110003);
	}
	void Map_50110004()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110004);
	}
	void Map_50110005()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110005);
	}
	void Map_50110006()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110006);
	}
	void Map_50110007()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50110007);
	}
	//
	void Map_50010008()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010008);
	}
	void Map_50010009()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010009);
	}
	void Map_50010010()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010010);
	}
	void Map_50010011()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010011);
	}
	void Map_50010012()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010012);
	}
	void Map_50010013()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010013);
	}
	void Map_50010014()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010014);
	}
	void Map_50010015()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010015);
	}
	void Map_50010016()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010016);
	}
	void Map_50010017()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010017);
	}
	void Map_50010018()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010018);
	}
	void Map_50010019()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010019);
	}
	void Map_50010020()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010020);
	}
	void Map_50010021()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010021);
	}
	void Map_50010022()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010022);
	}
	void Map_50010023()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010023);
	}
	void Map_50010024()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010024);
	}
	void Map_50010025()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010025);
	}
	void Map_50010026()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010026);
	}
	void Map_50010027()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010027);
	}
	void Map_50010028()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010028);
	}
	void Map_50010029()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010029);
	}
	void Map_50010030()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010030);
	}
	void Map_50010031()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010031);
	}
	void Map_50010032()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010032);
	}
	void Map_50010033()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010033);
	}
	void Map_50010034()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010034);
	}
	void Map_50010035()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010035);
	}
	void Map_50010036()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010036);
	}
	void Map_50010037()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010037);
	}
	void Map_50010038()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010038);
	}
	void Map_50010039()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010039);
	}
	void Map_50010040()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010040);
	}
	void Map_50010041()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010041);
	}
	void Map_50010042()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010042);
	}
	void Map_50010043()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010043);
	}
	void Map_50010044()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010044);
	}
	void Map_50010045()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010045);
	}
	void Map_50010046()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010046);
	}
	void Map_50010047()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010047);
	}
	void Map_50010048()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010048);
	}
	void Map_50010049()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010049);
	}
	void Map_50010050()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010050);
	}
	void Map_50010051()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010051);
	}
	void Map_50010052()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010052);
	}
	void Map_50010053()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010053);
	}
	void Map_50010054()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010054);
	}
	void Map_50010055()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010055);
	}
	void Map_50010056()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010056);
	}
	void Map_50010057()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010057);
	}
	void Map_50010058()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010058);
	}
	void Map_50010059()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010059);
	}
	void Map_50010060()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010060);
	}
	void Map_50010061()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010061);
	}
	void Map_50010062()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010062);
	}
	void Map_50010063()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010063);
	}
	void Map_50010064()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010064);
	}
	void Map_50010065()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010065);
	}
	void Map_50010066()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010066);
	}
	void Map_50010067()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010067);
	}
	void Map_50010068()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010068);
	}
	void Map_50010069()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010069);
	}
	void Map_50010070()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010070);
	}
	void Map_50010071()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010071);
	}
	void Map_50010072()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010072);
	}
	void Map_50010073()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010073);
	}
	void Map_50010074()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010074);
	}
	void Map_50010075()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010075);
	}
	void Map_50010076()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010076);
	}
	void Map_50010077()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010077);
	}
	void Map_50010078()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010078);
	}
	void Map_50010079()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010079);
	}
	void Map_50010080()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010080);
	}
	void Map_50010081()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010081);
	}
	void Map_50010082()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010082);
	}
	void Map_50010083()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010083);
	}
	void Map_50010084()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010084);
	}
	void Map_50010085()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010085);
	}
	void Map_50010086()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010086);
	}
	void Map_50010087()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010087);
	}
	void Map_50010088()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010088);
	}
	void Map_50010089()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010089);
	}
	void Map_50010090()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010090);
	}
	void Map_50010091()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010091);
	}
	void Map_50010092()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010092);
	}
	void Map_50010093()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010093);
	}
	void Map_50010094()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010094);
	}
	void Map_50010095()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010095);
	}
	void Map_50010096()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010096);
	}
	void Map_50010097()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010097);
	}
	void Map_50010098()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010098);
	}
	void Map_50010099()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010099);
	}
	void Map_50010100()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010100);
	}
	void Map_50010101()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010101);
	}
	void Map_50010102()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010102);
	}
	void Map_50010103()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010103);
	}
	void Map_50010104()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010104);
	}
	void Map_50010105()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010105);
	}
	void Map_50010106()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010106);
	}
	void Map_50010107()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010107);
	}
	void Map_50010108()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010108);
	}
	void Map_50010109()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010109);
	}
	void Map_50010110()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010110);
	}
	void Map_50010111()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010111);
	}
	void Map_50010112()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010112);
	}
	void Map_50010113()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010113);
	}
	void Map_50010114()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010114);
	}
	void Map_50010115()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010115);
	}
	void Map_50010116()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010116);
	}
	void Map_50010117()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010117);
	}
	void Map_50010118()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010118);
	}
	void Map_50010119()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010119);
	}
	void Map_50010120()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010120);
	}
	void Map_50010121()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010121);
	}
	void Map_50010122()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010122);
	}
	void Map_50010123()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010123);
	}
	void Map_50010124()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010124);
	}
	void Map_50010125()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010125);
	}
	void Map_50010126()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010126);
	}
	void Map_50010127()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010127);
	}
	void Map_50010128()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010128);
	}
	void Map_50010129()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010129);
	}
	void Map_50010130()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010130);
	}
	void Map_50010131()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010131);
	}
	void Map_50010132()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010132);
	}
	void Map_50010133()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010133);
	}
	void Map_50010134()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010134);
	}
	void Map_50010135()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010135);
	}
	void Map_50010136()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010136);
	}
	void Map_50010137()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010137);
	}
	void Map_50010138()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010138);
	}
	void Map_50010139()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010139);
	}
	void Map_50010140()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010140);
	}
	void Map_50010141()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010141);
	}
	void Map_50010142()
	{
		((G5_OneLobbyMap)m_pCurLobby).OnMapDown(50010142);
	}
	//-------------------------------------------------------------
	public void GameToResult_Multi()
	{
		// GAME is in mNotPrevList, so back from any result screen leads to the screen before the
		// game, not to the finished game.
		SetCurScene(E_LOBBY_TYPE.RESULT_MULTI);
	}
	public void GameToResult()
	{
		SetCurScene(E_LOBBY_TYPE.RESULT_ADV);
	}
	public void GameToResult_DG()
	{
		SetCurScene(E_LOBBY_TYPE.RESULT_NonStop);
	}
	//===========================================
	void G5_play_ui_bt_minimap_item0()
	{
		// Both item slot buttons reach the same OnItemDown handler.
		G5_GameUI.OnItemDown();
	}
	void G5_play_ui_bt_minimap_item1()
	{
		G5_GameUI.OnItemDown();
	}

	void G5_play_ui_bt_minimap_hint()
	{
		G5_GameUI.OnHintDown();
	}
	void G5_play_ui_bt_minimap_mix()
	{
		G5_GameUI.OnMixDown();
	}

	void G5_adv_play_ui_bt_timeup_Play()
	{
		G5_GameUI.G5_adv_play_ui_bt_timeup_Play();
	}

	void G5_adv_play_ui_bt_timeup_Stop()
	{
		G5_GameUI.G5_adv_play_ui_bt_timeup_Stop();
	}
	//-- 각 로비 콜백.
	void G5_advClear_ui_bt_main()
	{
		// After the last map of a stage, the result screen returns to stage selection. Otherwise
		// the result controller handles the button.
		if (IsLastMap_OnThisStage() == true)
		{
			Loading_Img.On(new SetCurSceneAfterLoading(inst.SetCurScene), E_LOBBY_TYPE.STAGE);
		}
		else
		{
			((G5_OneLobbyResult)m_pCurLobby).G5_advClear_ui_bt_main();
		}
	}
	void G5_advClear_ui_bt_rePlay()
	{
		((G5_OneLobbyResult)m_pCurLobby).G5_advClear_ui_bt_rePlay();
	}

	/// <summary>
	/// Sends the item-use request and applies equipped items before PlayAdventure builds the new
	/// game scene.
	/// </summary>
	public void Replay_Adventure()
	{
		ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();
		GlobalMyInfo.ApplyEquipItem();
		PlayAdventure();
	}
	/// <summary>
	/// A first connected map code of 0 marks the end of the stage.
	/// </summary>
	public bool IsLastMap_OnThisStage()
	{
		MapData mapData = DataManager.GetMapData(GlobalMyInfo.m_StageData.CurrentMapCode);
		uint mapNodeCode = mapData.GetConnectMapCode(0);
		if (mapNodeCode == 0)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Moves to the first connected map. Callers are expected to have checked
	/// IsLastMap_OnThisStage, since otherwise the current code becomes 0.
	/// </summary>
	public void PlayNextMap()
	{
		MapData mapData = DataManager.GetMapData(GlobalMyInfo.m_StageData.CurrentMapCode);
		GlobalMyInfo.m_StageData.CurrentMapCode = mapData.GetConnectMapCode(0);

		ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();
		GlobalMyInfo.ApplyEquipItem();
		PlayAdventure();
	}
	/// <summary>
	/// Passes itself as the retry callback, so it runs again after a reconnect. It then requires at
	/// least DataManager.mFightCoin coins; for example, 2 coins against a cost of 3 shows the
	/// popup. Random matching opens the item shop with m_IsFightToFriend false.
	/// </summary>
	public void G5_multi_gamechoice_ui_bt_random()
	{
		// 접속에 성공했으면 다음 창 실행
		if (IsPopup_by3GCheck(new CallBackFunc(G5_multi_gamechoice_ui_bt_random), "G5_multi_gamechoice_ui_bt_random") == true)
		{
			return;
		}

		if ( GlobalMyInfo.m_nCoin < DataManager.mFightCoin)
		{
			GlobalPopup.Popup(70000025 //"보유하신 코인이 없습니다."
							);
			return;
		}

		GlobalMyInfo.m_IsFightToFriend = false;
		G5_ItemShop.Init("UIpanalmgr", null, 44.0f, true);
	}
	void G5_multi_gamechoice_ui_bt_friend()
	{
		// 접속에 성공했으면 다음 창 실행
		if (IsPopup_by3GCheck(new CallBackFunc(G5_multi_gamechoice_ui_bt_friend), "G5_multi_gamechoice_ui_bt_friend") == true)
		{
			return;
		}

		// The friend match skips the coin check and opens the same item shop with
		// m_IsFightToFriend true.
		GlobalMyInfo.m_IsFightToFriend = true;
		G5_ItemShop.Init("UIpanalmgr", null, 44.0f, true);
	}

	void G5_multi_randomM_ui_bt_userPhotoBack()
	{
		((G5_OneLobbyMultiRandom)m_pCurLobby).G5_multi_randomM_ui_bt_userPhotoBack();
	}
	void G5_multi_randomM_ui_bt_userPhotoBack1()
	{
		((G5_OneLobbyMultiRandom)m_pCurLobby).G5_multi_randomM_ui_bt_userPhotoBack1();
	}
	void G5_multi_randomM_ui_bt_ready0()
	{
		// Ready and ready-cancel presses need a live connection, but they register no retry
		// callback.
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyMultiRandom)m_pCurLobby).Push_ReadyButton();
	}

	void G5_multi_randomM_ui_bt_ready1()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		((G5_OneLobbyMultiRandom)m_pCurLobby).Push_ReadyCancelButton();
	}

	public void G5_multi_ui_bt_left()
	{
		G5_ItemShop.G5_multi_ui_bt_left();
	}
	public void G5_multi_ui_bt_right()
	{
		G5_ItemShop.G5_multi_ui_bt_right();
	}
	// 게임방 선택창 버튼
	public void G5_multi_randomM_ui_bt_mapLv0() // 쉬움
	{
		// Each difficulty button stores its difficulty, then confirms the item shop as if the
		// game-play button had been pressed.
		if (IsPopup_by3GCheck(new CallBackFunc(G5_multi_randomM_ui_bt_mapLv0), "G5_multi_randomM_ui_bt_mapLv0") == true)
		{
			return;
		}

		GlobalMyInfo.m_MapDiffiCulty = MapData_Multi.Difficulty.easy; G5_itemShop_ui_bt_gamePlay();
	}
	public void G5_multi_randomM_ui_bt_mapLv1() // 어려움
	{
		if (IsPopup_by3GCheck(new CallBackFunc(G5_multi_randomM_ui_bt_mapLv1), "G5_multi_randomM_ui_bt_mapLv1") == true)
		{
			return;
		}

		GlobalMyInfo.m_MapDiffiCulty = MapData_Multi.Difficulty.hard; G5_itemShop_ui_bt_gamePlay();
	}
	public void G5_multi_randomM_ui_bt_mapLv2() // 스페셜
	{
		if (IsPopup_by3GCheck(new CallBackFunc(G5_multi_randomM_ui_bt_mapLv2), "G5_multi_randomM_ui_bt_mapLv2") == true)
		{
			return;
		}
		
		GlobalMyInfo.m_MapDiffiCulty = MapData_Multi.Difficulty.all_random;
		G5_itemShop_ui_bt_gamePlay();
	}

	public void G5_multi_gamechoice_ui_bt_prevScene()
	{
		SetCurScene(E_LOBBY_TYPE.MAIN);
	}
	public void G5_multi_randomM_ui_bt_prevScene()
	{
		((G5_OneLobbyMultiRandom)m_pCurLobby).G5_multi_randomM_ui_bt_prevScene();
	}
	public void G5_multiClear_ui_bt_room()
	{
	}
	public void G5_multiClear_ui_bt_replay()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		// 대전 종료 후... 방이동 하는 부분....
		((G5_OneLobbyMultiResult)m_pCurLobby).G5_multiClear_ui_bt_replay();
	}
	/// <summary>
	/// Same ordering as PlayAdventure, but it builds the dungeon game scene.
	/// </summary>
	public void PlayNonstop()
	{/////////////// 던전 부분
		SetCurScene(E_LOBBY_TYPE.GAME);
		ST<Util>.inst().Log("___________________________Play_Dungeon______My UID : " + GlobalMyInfo.m_UID + "__________________");
		m_GameMain = new G5_PlayScene_DG();
		m_GameMain.Start2();
	}

	public void G5_dunStart_ui_bt_start()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_start();
	}

	void G5_dunStart_ui_bt_ok()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ok();
	}

	public void G5_dunClear_ui_bt_rePlay()
	{
		((G5_OneLobbyDungeonResult)m_pCurLobby).G5_dunClear_ui_bt_rePlay();
	}

	/// <summary>
	/// Slot buttons 0 to 11 pass their index to the joy pot line dialog.
	/// </summary>
	public void G5_joy_ui_bt_slot_0()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(0);
	}
	public void G5_joy_ui_bt_slot_1()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(1);
	}
	public void G5_joy_ui_bt_slot_2()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(2);
	}
	public void G5_joy_ui_bt_slot_3()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(3);
	}

	public void G5_joy_ui_bt_slot_4()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(4);
	}
	public void G5_joy_ui_bt_slot_5()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(5);
	}

	public void G5_joy_ui_bt_slot_6()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(6);
	}
	public void G5_joy_ui_bt_slot_7()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(7);
	}

	public void G5_joy_ui_bt_slot_8()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(8);
	}
	public void G5_joy_ui_bt_slot_9()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(9);
	}

	public void G5_joy_ui_bt_slot_10()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(10);
	}

	public void G5_joy_ui_bt_slot_11()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_slot(11);
	}


	void G5_joy_ui_bt_joyGlow()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_joyGlow();
	}
	void G5_joy_ui_bt_joyDeath()
	{
		// The joyDeath button goes to the same controller handler as joyGlow.
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_joyGlow();
	}
	public void G5_joy_ui_bt_joy()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_joy();
	}


	public void G5_joy_ui_bt_delete_glow()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyJoypot)m_pCurLobby).mCurJoyDlg.G5_joy_ui_bt_delete();
	}

	public void G5_joy_ui_bt_delete_glowfinsh()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		((G5_OneLobbyJoypot)m_pCurLobby).mCurJoyDlg.G5_joy_ui_bt_delete();
	}

	public void G5_joy_ui_bt_delete_charfinsh()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		((G5_OneLobbyJoypot)m_pCurLobby).mCurJoyDlg.G5_joy_ui_bt_delete_charfinsh();
	}

	public void G5_joy_ui_bt_down()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_down();
	}

	public void G5_joy_ui_bt_up()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_up();
	}

	//
	void G5_play_ui_bt_paused()
	{
		G5_Pause.Execute();
	}

	void G5_play_ui_bt_exit()
	{
		// Hides the exit button, leaves the pause state and removes the start effect, which keeps
		// its clone name.
		GameObject.Find("G5_play_ui_bt_exit").SetActiveRecursively(false);
		G5_Pause.Exit();
		this.DestroyObj_Immediately("g5_start_ef(Clone)");
	}

	void G5_play_ui_bt_resume()
	{
		G5_Pause.Resume();
	}

	void G5_loginPage2_ui_bt_login()
	{
		((G5_OneLobbyLogin)m_pCurLobby).G5_loginPage2_ui_bt_login();
	}

	public void SetStateLoginFail()
	{
		// Safe to call on any screen, because only LOGIN has a login controller to update.
		if(mCurLobby == E_LOBBY_TYPE.LOGIN)
		{
			((G5_OneLobbyLogin)m_pCurLobby).SetState_LoginFail();
		}
	}

	public void G5_loginPage2Popup_ui_bt_ok()
	{
		((G5_OneLobbyLogin)m_pCurLobby).G5_loginPage2Popup_ui_bt_ok();
	}

	public void G5_loginPage2_ui_bt_offline()
	{
		((G5_OneLobbyLogin)m_pCurLobby).G5_loginPage2_ui_bt_offline();
	}

	public void G5_advClear_ui_dia_emblum()
	{
		((G5_OneLobbyResult)m_pCurLobby).G5_advClear_ui_dia_emblum();
	}

	public void G5_dunClear_ui_dia_emblum()
	{
		((G5_OneLobbyDungeonResult)m_pCurLobby).G5_dunClear_ui_dia_emblum();
	}

	public void G5_multiClear_ui_dia_emblum()
	{
		((G5_OneLobbyMultiResult)m_pCurLobby).G5_multiClear_ui_dia_emblum();
	}

	public void G5_emblem_ui_bt_down()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).G5_emblem_ui_bt_down();
	}

	public void G5_emblem_ui_bt_up()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).G5_emblem_ui_bt_up();
	}

	public void G5_play_ui_dia_nomove()
	{
		// Requires an active game scene, because m_GameMain is not checked here.
		m_GameMain.PushCommand_Mixing();
	}

	void G5_guide_ui_bt_prevScene()
	{
		ST<G5_GuideMgr>.inst().Close();
		SetCurScene(E_LOBBY_TYPE.MAIN);
	}

	void G5_joy_ui_bt_prevScene()
	{
		GoPrevScene();
	}

	void G5_play_ui_bt_replay()
	{
		// When connected and at or above the equip level limit, the game is released and the item
		// shop opens with Pause_Replay as its callback. If the shop ends up closed, equipment is
		// cleared and the replay runs at once.
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == true
			&& GlobalMyInfo.nLevel >= ST<G5_Global>.inst().m_LimitLevelForEquip)
		{
			inst.m_GameMain.Release( 8 );
			G5_ItemShop.Init("G5_play", new CallBack_After_AnsUseItem(Pause_Replay), 8.5f, false);
			// 일단 GameStatelev 대문에 아이템을 선반영 하고 진행해야 한다.
		}

		if (G5_ItemShop.m_Opened == false)
		{
			GlobalMyInfo.Clear_EquipItem(true);
			Pause_Replay();
		}
		this.DestroyObj_Immediately("g5_start_ef(Clone)");
	}

	void Pause_Replay()
	{
		// Item use and equipment are applied before the restart. With a game scene present, the
		// pause system replays it; without one, it resumes and starts a new Adventure or Nonstop
		// game. Multiplayer starts nothing in that branch.
		ST<Util>.inst().Log("Pause_Replay ========= ");
		ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();
		GlobalMyInfo.ApplyEquipItem();

		if (inst.m_GameMain != null)
		{
			G5_Pause.Replay();
		}
		else
		{
			G5_Pause.Resume();

			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure)
			{
				PlayAdventure();
			}
			else if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop)
			{
				PlayNonstop();
			}
		}
	}

	public void G5_rank_ui_bt_prevScene()
	{
		GoPrevScene();
	}

	public void G5_option_ui_bt_moreGame()
	{
		// While the keep-alive is on, the URL is requested from the server. Otherwise the stored
		// URL is opened.
		if (KeepAliveEventor.IsOn == true)
		{
			ST<G5_NetMgr>.inst().SendREQ_OTHER_GAME_URL_INFO();
		}
		else
		{
			Application.OpenURL(GlobalMyInfo.m_Url_MoreGames);

		}
	}

	void FaceBookLogout(bool _Ok)
	{
		// Only the Yes answer logs out. In the editor it also resets to the login scene.
		if (_Ok == true)
		{
			fbUtil.logout();

			if ( UnityEngine.Application.isEditor == true )
			{
				ST<Util>.inst().Reset_n_PopUp_n_MoveLoginScene(true);
			}
		}
		
	}
	public void G5_option_ui_bt_login()
	{
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			return;
		}

		// A default user goes straight to a manual connection with no target screen. Any other
		// user must first confirm through a Yes/No popup.
		if ( GlobalMyInfo.IsDefaultUser() == true)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.NONE, 0);
		}
		else
		{
			GlobalPopup.Popup(70000192 //"기존 데이터는 초기화 됩니다."
								, ePopupStyle._YesNo, new PopupInfo.OnCloseCallBack(FaceBookLogout));
			
		}
	}

	public void G5_option_ui_bt_likeFacebook()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio.examplegame"); 
	}
	public void G5_option_ui_bt_sound0()
	{
		((G5_OneLobbyOption)m_pCurLobby).G5_option_ui_bt_sound0();
	}
	public void G5_option_ui_bt_eff0()
	{
		((G5_OneLobbyOption)m_pCurLobby).G5_option_ui_bt_eff0();
	}
	public void G5_option_ui_bt_shock0()
	{
		((G5_OneLobbyOption)m_pCurLobby).G5_option_ui_bt_shock0();
	}
	public void G5_option_ui_bt_joy0()
	{
		((G5_OneLobbyOption)m_pCurLobby).G5_option_ui_bt_joy0();
	}
	public void G5_option_ui_bt_rull0()
	{
		((G5_OneLobbyOption)m_pCurLobby).G5_option_ui_bt_rull0();
	}
	//------------------------------------------
	// G5_option_ui_bt_prevScene
	//
	void G5_option_ui_bt_prevScene()
	{
		// Common settings are saved after leaving the options screen.
		GoPrevScene();
		ST<SaveMgr>.inst().Save_CommonFile();
	}

	void G5_option_ui_bt_address()
	{
		SetCurScene(E_LOBBY_TYPE.SELECT_ADDRESS);
	}

	//------------------------------------------
	// OnCoin~
	//
	void OnCoinShopButton_afterCheck(byte _Index)
	{
		// Coin shop buttons 0 to 7 pass their index here, and each press needs a live connection.
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyCoinShop)m_pCurLobby).OnCoinShop_MaxCheck( _Index );
	}

	public void OnCoinShopDown0()
	{
		OnCoinShopButton_afterCheck(0);
	}
	public void OnCoinShopDown1()
	{
		OnCoinShopButton_afterCheck(1);
	}
	public void OnCoinShopDown2()
	{
		OnCoinShopButton_afterCheck(2);
	}
	public void OnCoinShopDown3()
	{
		OnCoinShopButton_afterCheck(3);
	}
	public void OnCoinShopDown4()
	{
		OnCoinShopButton_afterCheck(4);
	}
	public void OnCoinShopDown5()
	{
		OnCoinShopButton_afterCheck(5);
	}
	public void OnCoinShopDown6()
	{
		OnCoinShopButton_afterCheck(6);
	}
	public void OnCoinShopDown7()
	{
		OnCoinShopButton_afterCheck(7);
	}

	//
	void G5_roulette_ui_bt_end()
	{
		((G5_OneLobbyDart)m_pCurLobby).G5_roulette_ui_bt_end();
	}

	public void G5_roulette_ui_bt_buy()
	{
		((G5_OneLobbyDart)m_pCurLobby).G5_roulette_ui_bt_buy();
	}

	public void G5_rouletteBuy_ui_bt_end()
	{
		((G5_OneLobbyDart)m_pCurLobby).G5_rouletteBuy_ui_bt_end();
	}

	public void G5_rouletteBuy_ui_bt_buy()
	{
		// Buy, start, get and share on the roulette need a connection, while the navigation
		// buttons do not.
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyDart)m_pCurLobby).G5_rouletteBuy_ui_bt_buy();
	}

	public void G5_roulette_ui_bt_start()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyDart)m_pCurLobby).G5_roulette_ui_bt_start();
	}

	public void G5_rouletteBuy_ui_bt_up()
	{
		((G5_OneLobbyDart)m_pCurLobby).G5_rouletteBuy_ui_bt_up();
	}

	public void G5_rouletteBuy_ui_bt_down()
	{
		((G5_OneLobbyDart)m_pCurLobby).G5_rouletteBuy_ui_bt_down();
	}

	public void G5_roulette_ui_bt_stop()
	{
		((G5_OneLobbyDart)m_pCurLobby).G5_roulette_ui_bt_stop();
	}

	public void G5_rouletteGet_ui_bt_end()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyDart)m_pCurLobby).G5_rouletteGet_ui_bt_end();
	}

	public void G5_rouletteGet_ui_bt_share()
	{
		ST<Util>.inst().Log("Push SHARE with FRIEND ");
		if( IsPopup_by3GCheck() == true)
		{
			return;
		}
		
		((G5_OneLobbyDart)m_pCurLobby).G5_rouletteGet_ui_bt_share();
	}

	public void Close_GuideByRule()
	{
		// The guide screen keeps the guide manager open, because it drives its own pages.
		if(mCurLobby == E_LOBBY_TYPE.GUIDE)
		{
			return;
		}

		ST<G5_GuideMgr>.inst().Close();
	}

	void G5_guide_ui_bt_next()
	{
		// The guide screen uses its controller. Elsewhere the overlay guide manager turns the
		// page.
		if( mCurLobby == E_LOBBY_TYPE.GUIDE)
		{
			((G5_OneLobbyGuide)m_pCurLobby).G5_guide_ui_bt_next();
		}
		else
		{
			ST<G5_GuideMgr>.inst().G5_guide_ui_bt_next();
		}
		
	}

	void G5_guide_ui_bt_end()
	{
		// On the guide screen the error is only reported, and the guide end still runs. On MAIN it
		// also marks the tutorial done and checks for newly earned emblems.
		if (mCurLobby == E_LOBBY_TYPE.GUIDE)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Error!! This Button Not Use GuideLobby...");
			
		}
		if (mCurLobby == E_LOBBY_TYPE.MAIN)
		{
			GlobalMyInfo.m_IsTutorial = true;
			GlobalMyInfo.mMyEmblems.CheckObtainEmblem();
			((G5_OneLobbyMain)m_pCurLobby).G5_guide_ui_bt_end();
		}

		ST<G5_GuideMgr>.inst().G5_guide_ui_bt_end();
	}

	public void G5_guide_ui_bt_up()
	{
		// Up and down act only on the guide screen.
		if( mCurLobby != E_LOBBY_TYPE.GUIDE)
		{
			return;
		}
		((G5_OneLobbyGuide)m_pCurLobby).G5_guide_ui_bt_up();
	}

	public void G5_guide_ui_bt_down()
	{
		if (mCurLobby != E_LOBBY_TYPE.GUIDE)
		{
			return;
		}
		((G5_OneLobbyGuide)m_pCurLobby).G5_guide_ui_bt_down();
	}

	//
	public void G5_giftPopup_ui_bt_exit()
	{
		((G5_OneLobbyGift)m_pCurLobby).G5_giftPopup_ui_bt_exit();
	}

	public void G5_giftPopup_ui_bt_recive()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		
		((G5_OneLobbyGift)m_pCurLobby).G5_giftPopup_ui_bt_recive();
	}

	public void G5_giftPopup_ui_bt_del()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_giftPopup_ui_bt_del();
	}

	public void G5_gift_ui_bt_up()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_bt_up();
	}

	public void G5_gift_ui_bt_down()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_bt_down();
	}

	void G5_adv_stageselect_ui_bt_prevScene()
	{
		SetCurScene(E_LOBBY_TYPE.MAIN);
	}

	void G5_joy_ui_bt_joyfinsh()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).mCurJoyDlg.G5_joy_ui_bt_joyfinsh();
	}

	void G5_sistemPopup_ui_bt_ok()
	{
		// End and No both answer No to the open system popup.
		GlobalPopup.Yes();
	}
	void G5_sistemPopup_ui_bt_end()
	{
		GlobalPopup.No();
	}
	void G5_sistemPopup_ui_bt_no()
	{
		GlobalPopup.No();
	}
	void G5_coin_ui_bt_buy()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyCoinShop)m_pCurLobby).G5_coin_ui_bt_buy();
	}
	public void G5_coin_ui_bt_prevScene()
	{
		GoPrevScene();
	}
	public void G5_OneLobbyState_SuccRecv()
	{
		// Only the stage screen resets on this success notice.
		if (mCurLobby == E_LOBBY_TYPE.STAGE)
		{
			((G5_OneLobbyStage)m_pCurLobby).Reset();
		}
	}
	//=====
	public void G5_adv_stageselect_ui_bt_map00()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(0);
	}
	public void G5_adv_stageselect_ui_bt_map01()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(1);
	}
	public void G5_adv_stageselect_ui_bt_map02()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(2);
	}
	public void G5_adv_stageselect_ui_bt_map03()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(3);
	}
	public void G5_adv_stageselect_ui_bt_map04()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(4);
	}
	public void G5_adv_stageselect_ui_bt_map05()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(5);
	}
	public void G5_adv_stageselect_ui_bt_map06()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(6);
	}
	public void G5_adv_stageselect_ui_bt_map07()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(7);
	}
	public void G5_adv_stageselect_ui_bt_map08()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(8);
	}
	public void G5_adv_stageselect_ui_bt_map09()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(9);
	}
	public void G5_adv_stageselect_ui_bt_map10()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(10);
	}
	public void G5_adv_stageselect_ui_bt_map11()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnSelectStage(11);
	}
	//===
	public void G5_adv_stageselect_ui_bt_map01_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(0);
	}
	public void G5_adv_stageselect_ui_bt_map02_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(1);
	}
	public void G5_adv_stageselect_ui_bt_map03_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(2);
	}
	public void G5_adv_stageselect_ui_bt_map04_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(3);
	}
	public void G5_adv_stageselect_ui_bt_map05_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(4);
	}
	public void G5_adv_stageselect_ui_bt_map06_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(5);
	}
	public void G5_adv_stageselect_ui_bt_map07_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(6);
	}
	public void G5_adv_stageselect_ui_bt_map08_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(7);
	}
	public void G5_adv_stageselect_ui_bt_map09_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(8);
	}
	public void G5_adv_stageselect_ui_bt_map10_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(9);
	}
	public void G5_adv_stageselect_ui_bt_map11_0()
	{
		((G5_OneLobbyStage)m_pCurLobby).OnDisabledStage(10);
	}

	public void G5_joy_ui_bt_alram()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_alram();
	}

	public void OnJoyAlarmDown()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyJoypot)m_pCurLobby).OnJoyAlarmDown();
	}

	public void G5_gift_ui_bt_prevScene()
	{
		GoPrevScene();
	}

	public void G5_address_ui_bt_cancel()
	{
		// When m_LocalInfo is 1, that value is sent to the server before going back.
		if (GlobalMyInfo.m_LocalInfo == 1)
		{
			ST<G5_NetMgr>.inst().SendREQ_SET_LOCAL_UPDATE(GlobalMyInfo.m_LocalInfo  );
		}
		GoPrevScene();
	}
	public void G5_address_ui_bt_ok()
	{
		((G5_OneLobbyAddress)m_pCurLobby).G5_address_ui_bt_ok();
	}

	public void G5_address_ui_bt_date0()
	{
		((G5_OneLobbyAddress)m_pCurLobby).G5_address_ui_bt_date0();
	}
	public void G5_address_ui_bt_date1()
	{
		((G5_OneLobbyAddress)m_pCurLobby).G5_address_ui_bt_date1();
	}
	public void G5_address_ui_bt_date2()
	{
		((G5_OneLobbyAddress)m_pCurLobby).G5_address_ui_bt_date2();
	}
	public void G5_address_ui_bt_date3()
	{
		((G5_OneLobbyAddress)m_pCurLobby).G5_address_ui_bt_date3();
	}
	public void OnAddressDown()
	{
		((G5_OneLobbyAddress)m_pCurLobby).OnAddressDown();
	}
	//
	public void G5_gift_ui_sta_item0()
	{
		// The screen check comes before the network check, so presses from other screens do
		// nothing even when offline.
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(0);
	}
	public void G5_gift_ui_sta_item1()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(1);
	}
	public void G5_gift_ui_sta_item2()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(2);
	}
	public void G5_gift_ui_sta_item3()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(3);
	}
	public void G5_gift_ui_sta_item4()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(4);
	}
	public void G5_gift_ui_sta_item5()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(5);
	}
	public void G5_gift_ui_sta_item6()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(6);
	}
	public void G5_gift_ui_sta_item7()
	{
		if (mCurLobby != E_LOBBY_TYPE.GIFT)
		{
			return;
		}

		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyGift)m_pCurLobby).G5_gift_ui_sta_item(7);
	}

	public void G5_joy_ui_bt_charGift()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_charGift();
	}

	public void G5_joy_ui_bt_coin()
	{
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			return;
		}
		// Offline, a manual connection targeting COIN_SHOP starts. Connected, the shop opens
		// through the loading image.
		if (!ST<G5_NetMgr>.inst().IsConnectGameServer())
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.COIN_SHOP, 4); // Lobby Access 4조이 코인 샵
		}else {
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.COIN_SHOP);
		}
	}
	//emblem====================================================
	void OnEmblem0()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(0);
	}
	void OnEmblem1()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(1);
	}
	void OnEmblem2()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(2);
	}
	void OnEmblem3()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(3);
	}
	void OnEmblem4()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(4);
	}
	void OnEmblem5()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(5);
	}
	void OnEmblem6()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(6);
	}
	void OnEmblem7()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).OnEmblem(7);
	}

	void emblum_null0()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(0);
	}

	void emblum_null1()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(1);
	}

	void emblum_null2()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(2);
	}

	void emblum_null3()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(3);
	}

	void emblum_null4()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(4);
	}

	void emblum_null5()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(5);
	}

	void emblum_null6()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(6);
	}

	void emblum_null7()
	{
		((G5_OneLobbyEmblem)m_pCurLobby).emblum_null(7);
	}

	public void G5_play_ui_bt_backgroundSound()
	{
		G5_Pause.G5_play_ui_bt_backgroundSound();
	}

	public void G5_play_ui_bt_effectSound()
	{
		G5_Pause.G5_play_ui_bt_effectSound();
	}

	void G5_main_ui_bt_sub_coin()
	{
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			return;
		}
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.COIN_SHOP, 5); // Lobby Access 5 메인하단
		}
		else {
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.COIN_SHOP);
		}
	}

	void G5_main_ui_bt_sub_guide()
	{
		Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.GUIDE);

	}

	void G5_main_ui_bt_sub_setting()
	{
		Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.OPTION);
	}

	// The ranking screen (G5_rank) shows its offline cover itself when no server is connected.
	void G5_main_ui_bt_sub_rank()
	{
		Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.RANKING);
	}

	void G5_main_ui_bt_sub_gift()
	{
		ST<Util>.inst().Log(" push  G5_main_ui_bt_sub_gift");
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			return;
		}

		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.GIFT, 7); // Lobby Access 7.. 메인하단. Gift
		}
		else {
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.GIFT);
		}
	}

	void G5_main_ui_bt_sub_emb()
	{
		// A second press while the emblem screen is showing does nothing.
		if (mCurLobby != E_LOBBY_TYPE.EMBLEM)
		{
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.EMBLEM);
		}
	}
	void G5_main_ui_bt_sub_joy()
	{
		ShowJoyPotMenu();
	}


	/// <summary>
	/// Counts the time toward a free dart while mDartThrow_PassedTimeSec is neither -1 nor above
	/// 3600 and no darts remain. Each frame adds deltaTime and consumes at most one whole second,
	/// keeping the remainder; for example, a timer of 1.02 becomes 0.02. From 3599 seconds with 0
	/// darts, one second raises it to 3600. The next second grants a dart outside DART, or asks the
	/// server on DART, and the count is clamped back to 3600.
	/// </summary>
	public   void CalculateDartChargeTime()
	{
		if (GlobalMyInfo.mDartThrow_PassedTimeSec == -1 || GlobalMyInfo.mDartThrow_PassedTimeSec > 3600 || GlobalMyInfo.mDartCount > 0)
		{
			return;
		}

		mDartChargeTimer += Time.deltaTime;
		if (mDartChargeTimer > 1.0f)
		{
			if (GlobalMyInfo.mDartThrow_PassedTimeSec == 3600 && GlobalMyInfo.mDartCount == 0)
			{
				if( mCurLobby == E_LOBBY_TYPE.DART)
				{
					ST<G5_NetMgr>.inst().SendREQ_DART_INFO();
				}
				else
				{
					// Off the dart screen the dart is granted locally, which stops further
					// counting until it is used. On DART the server is asked every second until
					// its answer changes the state.
					GlobalMyInfo.mDartCount = 1;
				}
			}

			GlobalMyInfo.mDartThrow_PassedTimeSec ++;
			if (GlobalMyInfo.mDartThrow_PassedTimeSec > 3600)
			{
				GlobalMyInfo.mDartThrow_PassedTimeSec = 3600;
			}

			mDartChargeTimer -= 1.0f;
		}
	}

	public   void CheckGetEmblem_Main()
	{
		if (mCurLobby == E_LOBBY_TYPE.MAIN)
		{
			((G5_OneLobbyMain)m_pCurLobby).CheckGetEmblem();
		}
	}
	// 방장이 쓰는 경우 있
	public  void multi_gamestart()
	{
		// Both matching screens are cast to G5_OneLobbyMultiRandom.
		if (inst.mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM
				|| inst.mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND)
		{
			((G5_OneLobbyMultiRandom)m_pCurLobby).multi_gamestart();
		}
	}
		// 조이포트 씬
		public void G5_joy_ui_bt_seedBuy0()
		{
			// Seed and pot purchases need a live connection first.
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_seedBuy(0);
		}
		public void G5_joy_ui_bt_seedBuy1()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_seedBuy(1);
		}
		public void G5_joy_ui_bt_seedBuy2()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).mLineDlg.G5_joy_ui_bt_seedBuy(2);
		}

		public void G5_joy_ui_bt_potBuy0()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).mPotItemDlg.G5_joy_ui_bt_potBuy(0);
		}
		public void G5_joy_ui_bt_potBuy1()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).mPotItemDlg.G5_joy_ui_bt_potBuy(1);
		}
		public void G5_joy_ui_bt_potBuy2()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).mPotItemDlg.G5_joy_ui_bt_potBuy(2);
		}

		public void G5_slotPot_ui_bt_exit()
		{
			((G5_OneLobbyJoypot)m_pCurLobby).G5_slotPot_ui_bt_exit();
		}

		public void G5_joy_ui_bt_buyS()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_buyS();
		}

		public void G5_joy4_ui_bt_buyS()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}
			((G5_OneLobbyJoypot)m_pCurLobby).G5_joy4_ui_bt_buyS();
		}

		public void G5_joy_ui_bt_buypot()
		{
			if (IsPopup_by3GCheck() == true)
			{
				return;
			}

			((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_buypot();
		}
	//===============================================================================================
	// 조이포트 씬 끝	===============================================================================
	//===============================================================================================
	public void G5_coin_ui_bt_end()
	{
		((G5_OneLobbyCoinShop)m_pCurLobby).G5_coin_ui_bt_end();
	}

	public void OnFriendDown()
	{
		ST<FriendList>.inst().OnFriendDown();
	}
	public void OnViewNext()
	{
		ST<FriendList>.inst().OnViewNext();
	}
	public void OnViewPrev()
	{
		ST<FriendList>.inst().OnViewPrev();
	}

	/// <summary>
	/// The disabled dungeon and multiplayer buttons are answered by the MAIN controller.
	/// </summary>
	public void G5_main_ui_bt_dun_dis()
	{
		((G5_OneLobbyMain)m_pCurLobby).G5_main_ui_bt_dun_dis();
	}
	public void G5_main_ui_bt_multi_dis()
	{
		((G5_OneLobbyMain)m_pCurLobby).G5_main_ui_bt_multi_dis();
	}
	public void G5_play_guide_ui_bt_exit()
	{
		ST<G5_GameGuideMgr>.inst().G5_play_guide_ui_bt_exit();
	}
	public void G5_main_ui_dia_emblum()
	{
		if (mCurLobby == E_LOBBY_TYPE.MAIN)
		{
			((G5_OneLobbyMain)m_pCurLobby).G5_main_ui_dia_emblum();
		}
	}
	public void G5_roulette_ui_dia_emblum()
	{
		if (mCurLobby == E_LOBBY_TYPE.DART)
		{
			((G5_OneLobbyDart)m_pCurLobby).G5_roulette_ui_dia_emblum();
		}
	}
	public void G5_joy_ui_dia_emblum()
	{
		if (mCurLobby == E_LOBBY_TYPE.JOYPOT)
		{
			((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_dia_emblum();
		}
	}
	public void G5_UseHint()
	{
		// Does nothing without a game scene.
		if (m_GameMain != null)
		{
			m_GameMain.FirstHint();
		}
	}
	public void G5_friend_ui_scrollList_end()
	{
		ST<FriendList>.inst().Hide();
	}


	/// <summary>
	/// The connection check comes before the screen checks. Offline, a manual connection to DART
	/// starts even from a matching or result screen. Connected, a ready player in matching and the
	/// multiplayer result screen are blocked, and the dart screen opens through the loading image
	/// everywhere else.
	/// </summary>
	void G5_grademoney_ui_bt_dart()
	{
		// 3G 체크
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			return;
		}
		// 접속체크
		if ( ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.DART, 9); // Lobby Access 9.. 다트판 버
		}
		else if( inst.mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND
				 || inst.mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM)
		{
			if( ((G5_OneLobbyMultiRandom)m_pCurLobby).IsReadyState() == true)
			{
				GlobalPopup.Popup(70000171 //"중복으로 신청할 수 없습니다. 매칭을 취소해주세요."
				);
			}
			else
			{
				Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.DART);
			}
		}
		else if( inst.mCurLobby == E_LOBBY_TYPE.RESULT_MULTI)
		{
			GlobalPopup.Popup(70000177 //"게임을 재시작 할 수 없습니다. 메인메뉴에서 이동해주세요."
			);
		}
		else
		{
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.DART);
		}

	}
	/// <summary>
	/// Same order of checks as the dart banner, targeting COIN_SHOP.
	/// </summary>
	void G5_grademoney_ui_bt_coinShop()
	{
		// 3G 체크
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			return;
		}
		// 접속체크
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.COIN_SHOP, 11); // Lobby Access 11 코인 배너
		}
		else if (inst.mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND
				 || inst.mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM)
		{
			if (((G5_OneLobbyMultiRandom)m_pCurLobby).IsReadyState() == true)
			{
				GlobalPopup.Popup(70000171 //"중복으로 신청할 수 없습니다. 매칭을 취소해주세요."
				);
			}
			else
			{
				Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.COIN_SHOP);
			}
		}
		else if (inst.mCurLobby == E_LOBBY_TYPE.RESULT_MULTI)
		{
			GlobalPopup.Popup(70000177 //"게임을 재시작 할 수 없습니다. 메인메뉴에서 이동해주세요."
			);
		}
		else
		{
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.COIN_SHOP);
		}
	}

	public GameObject GetGameObj_byFind(string str)
	{
		return GameObject.Find(str);
	}

	public void G5_multi_gamechoice_ui_bt_ran_next()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_ran_next();
	}

	public void G5_multi_gamechoice_ui_bt_ran_prev()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_ran_prev();
	}

	public void G5_dunStart_ui_bt_ran_prev()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ran_prev();
	}

	public void G5_dunStart_ui_bt_ran_next()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ran_next();
	}

	void G5_rank_ui_bt_my()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_my();
	}

	void G5_rank_ui_bt_friend()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_friend();
	}

	void G5_rank_ui_bt_town()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_town();
	}

	/// <summary>
	/// Detail buttons 0 to 4 select the address depth, from NATION down to DONG.
	/// </summary>
	void G5_rank_ui_bt_detail0()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_detail(enumAddressDepth.NATION);
	}
	void G5_rank_ui_bt_detail1()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_detail(enumAddressDepth.STATE);
	}
	void G5_rank_ui_bt_detail2()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_detail(enumAddressDepth.CITY);
	}
	void G5_rank_ui_bt_detail3()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_detail(enumAddressDepth.WARD);
	}
	void G5_rank_ui_bt_detail4()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_detail(enumAddressDepth.DONG);
	}

	void G5_rank_ui_bt_left()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_left();
	}
	void G5_rank_ui_bt_right()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_right();
	}

	public void G5_itemShop_ui_bt_coin1()
	{
		G5_itemShop_ui_bt_coin();
	}

	/// <summary>
	/// Connected, the item shop is released and the coin shop opens directly, without the loading
	/// image.
	/// </summary>
	public void G5_itemShop_ui_bt_coin()
	{
		if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			Connect_Img.Try_Manual(E_LOBBY_TYPE.COIN_SHOP, 12); // Lobby Access 12 코인 아이템
		}
		else
		{
			G5_ItemShop.Release(false);
			SetCurScene(E_LOBBY_TYPE.COIN_SHOP);
		}
	}

	public void G5_itemShop_ui_bt_gamePlay()
	{
		G5_ItemShop.Push_Ok_Button();
	}

	/// <summary>
	//아이탬 선택창 호출
	/// </summary>
	public void G5_multi_randomM_ui_sta_item()
	{
		((G5_OneLobbyMultiRandom)m_pCurLobby).Open_ItemShop();
	}

	//itemShop=========================
	public void itemShop_40000014()
	{
		// Each item button forwards to the item-shop handler with the same item code in its name.
		G5_ItemShop.itemShop_40000014();
	}
	public void itemShop_40000015()
	{
		G5_ItemShop.itemShop_40000015();
	}
	public void itemShop_40000016()
	{
		G5_ItemShop.itemShop_40000016();
	}
	public void itemShop_40000017()
	{
		G5_ItemShop.itemShop_40000017();
	}
	public void itemShop_40000018()
	{
		G5_ItemShop.itemShop_40000018();
	}
	public void itemShop_40000019()
	{
		G5_ItemShop.itemShop_40000019();
	}

	public void itemShop_My_40000014()
	{
		G5_ItemShop.itemShop_My_40000014();
	}
	public void itemShop_My_40000015()
	{
		G5_ItemShop.itemShop_My_40000015();
	}
	public void itemShop_My_40000016()
	{
		G5_ItemShop.itemShop_My_40000016();
	}
	public void itemShop_My_40000017()
	{
		G5_ItemShop.itemShop_My_40000017();
	}
	public void itemShop_My_40000018()
	{
		G5_ItemShop.itemShop_My_40000018();
	}
	public void itemShop_My_40000019()
	{
		G5_ItemShop.itemShop_My_40000019();
	}

	public void OnItemBuyIOS(string strRet)
	{
		// Purchase results that arrive while the coin shop is not showing are ignored.
		if (mCurLobby == E_LOBBY_TYPE.COIN_SHOP)
		{
			((G5_OneLobbyCoinShop)m_pCurLobby).OnItemBuyIOS(strRet);
		}
	}

	public void G5_coin_ui_bt_gift()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyCoinShop)m_pCurLobby).G5_coin_ui_bt_gift();
	}

	public void G5_joy_ui_bt_slotPot0()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_slotPot(0);
	}

	public void G5_joy_ui_bt_slotPot1()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_slotPot(1);
	}

	public void G5_joy_ui_bt_slotPot2()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_slotPot(2);
	}

	public void G5_rank_ui_bt_title()
	{
		if (IsPopup_by3GCheck() == true)
		{
			return;
		}

		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_bt_title();
	}

	public void g5_f2bt()
	{
		// A debug stage clear that works only while logging is on and a game scene exists.
		if (ST<Util>.inst().IsLoging == true)
		{
			if( m_GameMain != null)
			{
				m_GameMain.__Debug_ClearStage();
			}			
		}
	}

	/// <summary>
	/// Rank buttons 0 to 4 select the address depth, and rank5 has its own handler.
	/// </summary>
	public void G5_dunStart_ui_bt_rank0()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_rank(enumAddressDepth.NATION);
	}

	public void G5_dunStart_ui_bt_rank1()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_rank(enumAddressDepth.STATE);
	}

	public void G5_dunStart_ui_bt_rank2()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_rank(enumAddressDepth.CITY);
	}

	public void G5_dunStart_ui_bt_rank3()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_rank(enumAddressDepth.WARD);
	}

	public void G5_dunStart_ui_bt_rank4()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_rank(enumAddressDepth.DONG);
	}

	public void G5_dunStart_ui_bt_rank5()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_rank5();
	}

	public void G5_multi_gamechoice_ui_bt_rank0()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_rank(enumAddressDepth.NATION);
	}
	public void G5_multi_gamechoice_ui_bt_rank1()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_rank(enumAddressDepth.STATE);
	}
	public void G5_multi_gamechoice_ui_bt_rank2()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_rank(enumAddressDepth.CITY);
	}
	public void G5_multi_gamechoice_ui_bt_rank3()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_rank(enumAddressDepth.WARD);
	}
	public void G5_multi_gamechoice_ui_bt_rank4()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_rank(enumAddressDepth.DONG);
	}
	public void G5_multi_gamechoice_ui_bt_rank5()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_rank5();
	}
	//
	
	#region faceBook Event

	void DeleteSaveFile_n_OpenDownloadPage()
	{
		// The loading images are stopped and the connections dropped before the save is deleted,
		// then the download page opens and the app quits.
		Loading_Img.OffAll(66);
		ST<G5_NetMgr>.inst().DisConnectRoutServer(14);
		ST<G5_NetMgr>.inst().DisConnectGameServer(12);
		ST<SaveMgr>.inst().Delete();
		
		Debug.Log("Download Url ::: " + GlobalMyInfo.m_Url_DownLoad);
		UnityEngine.Application.OpenURL(GlobalMyInfo.m_Url_DownLoad);
		UnityEngine.Application.Quit();
	}

	public void Different_PTCL_Must_GoAppStore(bool bRet)
	{
		// The popup answer is ignored, so the save is always deleted and the app quits.
		DeleteSaveFile_n_OpenDownloadPage();
	}

	// 시스템 에러등 종료방법 없을 때 팝업 창의 확인을 누르면 종료 됨.
	public void Exit_Game(bool bRet)
	{
		// The popup answer is ignored, and the app always quits.
		UnityEngine.Application.Quit();
	}

	/// <summary>
	/// In the editor nothing happens. Yes opens the download page and quits. Any other answer
	/// retries the route server: on LOGIN the controller first moves to its auto-login state, and
	/// elsewhere an unlimited loading image covers the retry.
	/// </summary>
	public void Different_PTCL_GoAppStore(bool bRet)
	{
		// 유니티 에디터 일때 팝업 관련 버튼 작동이 되지 않음.
		if (UnityEngine.Application.isEditor == true)
		{
			return;
		}
		
		if (bRet == true)
		{
			Application.OpenURL(GlobalMyInfo.m_Url_DownLoad);
			UnityEngine.Application.Quit();
		}
		else if( mCurLobby == E_LOBBY_TYPE.LOGIN )
		{
			((G5_OneLobbyLogin)m_pCurLobby).SetState_Auto_Logining();
			ST<G5_NetMgr>.inst().Start_Rout_Server();
		}
		else
		{
			Loading_Img.On_Unlimit(22);
			bool bLogIn = ST<G5_NetMgr>.inst().Start_Rout_Server();
			// Retry 방식으로 변경
			ST<Util>.inst().Log("Different_PTCL_GoAppStore  Cancel - IsLogin : " + bLogIn);
		}
	}

	public void Recommand_GoAppStore(bool bRet)
	{
		// 한번만 처리되듯함.
		if (GlobalMyInfo.m_IsRecommend == false)
		{
			GlobalMyInfo.m_IsRecommend = true;

			if (bRet == true)
			{
				Application.OpenURL(GlobalMyInfo.m_Url_DownLoad);
				ST<G5_NetMgr>.inst().SendREQ_UPDATE_RECOMMAND(1);
			}
			else
			{
				ST<G5_NetMgr>.inst().SendREQ_UPDATE_RECOMMAND(0);
			}
		}
	}
	#endregion

	//------------------------------------------
	// CharacterGuide(Dlg)
	//

	//-#- CharacterGuild
	public void G5_dunStart_ui_bt_ran_hsp0()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ran_hsp(0);
	}

	/// <summary>
	/// Buttons hsp0 to hsp3 pass their index to the dungeon start controller.
	/// </summary>
	public void G5_dunStart_ui_bt_ran_hsp1()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ran_hsp(1);
	}

	public void G5_dunStart_ui_bt_ran_hsp2()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ran_hsp(2);
	}
	public void G5_dunStart_ui_bt_ran_hsp3()
	{
		((G5_OneLobbyDungeonStart)m_pCurLobby).G5_dunStart_ui_bt_ran_hsp(3);
	}
	//-- CharacterGuild-End
	//
	public void G5_common_ui_bt_sub()
	{
		
		// Toggles the expanded bottom-menu background based on its own current state.
		bool bVisable = m_BackGround_BottomMenu.active;
		m_BackGround_BottomMenu.SetActiveRecursively(!bVisable);
	}
	public void G5_joyShare_ui_bt_share()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joyShare_ui_bt_share();
	}
	public void G5_joyShare_ui_bt_end()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joyShare_ui_bt_end();
	}
	public void G5_ad_story_ui_bt_next0()
	{
		((G5_OneLobbyStory)m_pCurLobby).G5_ad_story_ui_bt_next();
	}

	public void G5_adv_stageselect_ui_bt_story()
	{
			// The adventure story can be replayed from stage selection, unlike the first-run story
			// in G5_run_adv.
			Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.STORY_ADV);
	}

	public void G5_dunStart_ui_bt_story()
	{
		Loading_Img.On(new SetCurSceneAfterLoading(SetCurScene), E_LOBBY_TYPE.STORY_NonStop);
	}

	public void G5_non_story_ui_bt_next0()
	{
		((G5_OneLobbyDungeonStory)m_pCurLobby).G5_non_story_ui_bt_next0();
	}

	public void G5_advClear_ui_bt_prevScene()
	{
		((G5_OneLobbyResult)m_pCurLobby).G5_advClear_ui_bt_prevScene();
	}

	public void G5_story_bt()
	{
		((G5_OneLobbyMap)m_pCurLobby).G5_story_bt();
	}

	public void G5_rank_ui_sta_hsp0()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_sta_hsp(0);
	}

	public void G5_rank_ui_sta_hsp1()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_sta_hsp(1);
	}

	public void G5_rank_ui_sta_hsp2()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_sta_hsp(2);
	}

	public void G5_rank_ui_sta_hsp3()
	{
		((G5_OneLobbyRanking)m_pCurLobby).G5_rank_ui_sta_hsp(3);
	}

	public void G5_joy_ui_bt_alram_end()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joy_ui_bt_alram();
	}

	public bool IsPlayingGameState()
	{
		// True in every game mode while GAME is the current screen.
		return mCurLobby == E_LOBBY_TYPE.GAME;
	}

	public bool IsPlayingGameState_Multi()
	{
		// True only for a multiplayer match that is on screen. Update, Resume_Process and the
		// keep-alive handling use it to separate match recovery from lobby recovery.
		if (mCurLobby == E_LOBBY_TYPE.GAME && GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
		{
			return true;
		}		
		return false;
	}

	public bool IsReadyState()
	{
		// False on every screen except the two matching screens, where the controller decides.
		bool bRet = false;
		if (inst.mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND
				|| inst.mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM)
		{
			bRet = ((G5_OneLobbyMultiRandom)m_pCurLobby).IsReadyState();
		}

		return bRet;
	}

	public bool Available_InviteState()
	{
		// Invites are refused during matching, on the multiplayer result screen, during any game,
		// and on screens opened from matching. A refusal is only logged.
		bool bRet = true;
		if (inst.mCurLobby == E_LOBBY_TYPE.MULTI_FRIEND)
		{
			bRet = false;
		}
		if (inst.mCurLobby == E_LOBBY_TYPE.RESULT_MULTI)
		{
			bRet = false;
		}
		if (inst.mCurLobby == E_LOBBY_TYPE.MULTI_RANDOM)
		{
			bRet = false;
		}
		if (IsPlayingGameState() == true)
		{
			bRet = false;
		}
		if (m_IsPrevSceneIsMultiMatching == true)
		{
			bRet = false;
		}
		if (bRet == false)
		{
			ST<Util>.inst().Log("EVENT_INVITE_GAMEROOM_INFO but Ignore CurLobby:  " + mCurLobby + ", m_IsPrevSceneIsMultiMatching :" + m_IsPrevSceneIsMultiMatching);
		}
		return bRet;
	}
	public void UpdateDartCount_PauseState()
	{
		// Adds the whole background seconds to the dart counter and clamps the result to 3600,
		// unless tracking is off at -1. For example, 3500 plus a 250.7 s gap gives 3750, which is
		// clamped to 3600. Granting the dart is left to CalculateDartChargeTime on the next
		// frames.
		TimeSpan Gap = mPauseOffTime - mPauseOnTime;
		if (GlobalMyInfo.mDartThrow_PassedTimeSec == -1)
		{
			return;
		}
		GlobalMyInfo.mDartThrow_PassedTimeSec += (int)(Gap.TotalSeconds);
		if (GlobalMyInfo.mDartThrow_PassedTimeSec > 3600)
		{
			GlobalMyInfo.mDartThrow_PassedTimeSec = 3600;
		}
	}
	public void TurnOff_ExclmataionMark()
	{
		// Each marker is checked for null, because Start may not have found it.
		if (m_EmblemAlram != null)
		{
			m_EmblemAlram.SetActiveRecursively(false);
		}
		if (m_JoyAlram != null)
		{
			m_JoyAlram.SetActiveRecursively(false);
		}
		if (m_GiftAlram != null)
		{
			m_GiftAlram.SetActiveRecursively(false);
		}
		if (m_MenuAlram != null)
		{
			m_MenuAlram.SetActiveRecursively(false);
		}
	}
	public void RefreshExclmataionMark()
	{
		// The menu marker is updated only while the bottom buttons are visible. It lights when any
		// of the emblem, joy or gift flags is set.
		if (m_EmblemAlram != null)
		{
			m_EmblemAlram.SetActiveRecursively(GlobalMyInfo.m_bChangedEmblem);
		}
		if (m_JoyAlram != null)
		{
			m_JoyAlram.SetActiveRecursively(GlobalMyInfo.m_bChangedJoy);
		}
		if (m_GiftAlram != null)
		{
			m_GiftAlram.SetActiveRecursively(GlobalMyInfo.m_bChangedGift);
		}

		if (m_Button_BottomMenu.active == true)
		{
			Debug.Log("GlobalMyInfo.m_bChangedEmblem :" + GlobalMyInfo.m_bChangedEmblem);
			Debug.Log("GlobalMyInfo.m_bChangedJoy :" + GlobalMyInfo.m_bChangedJoy);
			Debug.Log("GlobalMyInfo.m_bChangedGift :" + GlobalMyInfo.m_bChangedGift);
			m_MenuAlram.SetActiveRecursively(GlobalMyInfo.m_bChangedEmblem
											 || GlobalMyInfo.m_bChangedJoy
											 || GlobalMyInfo.m_bChangedGift
											 );
		}
		
	}

	public void ShowBottomMenuAlram( bool _Show)
	{
		m_MenuAlram.SetActiveRecursively(_Show);
	}
	public void Refresh_Promotion(string _imgUrl)
	{
		// Only the MAIN controller can show the promotion image.
		if (mCurLobby == E_LOBBY_TYPE.MAIN)
		{
			((G5_OneLobbyMain)m_pCurLobby).Refresh_PromotionImg(_imgUrl);
		}
	}
	/// <summary>
	/// Buttons hsp0 to hsp3 pass their index to the multiplayer lobby controller.
	/// </summary>
	public void G5_multi_gamechoice_ui_bt_ran_hsp0()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_ran_hsp(0);
	}

	public void G5_multi_gamechoice_ui_bt_ran_hsp1()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_ran_hsp(1);
	}

	public void G5_multi_gamechoice_ui_bt_ran_hsp2()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_ran_hsp(2);
	}
	public void G5_multi_gamechoice_ui_bt_ran_hsp3()
	{
		((G5_OneLobbyMultiLobby)m_pCurLobby).G5_multi_gamechoice_ui_bt_ran_hsp(3);
	}
	/// <summary>
	/// Returns true when usable, the opposite sense of IsPopup_by3GCheck. It never reconnects, and
	/// both failures show the same popup.
	/// </summary>
	public bool IsAbleInternet_n_ConnectServer()
	{
		bool bRet = false;
		if (ST<Util>.inst().Is_3G_or_WIFI() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
							);
			
		}
		else if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
		{
			GlobalPopup.Popup(70000053 //"네트워크 연결에 실패 하였습니다. \n잠시 후 다시 시도해주세요."
			);
		}
		else
		{
			bRet = true;
		}
		return bRet;
	}

	public void G5_joyShare_ui_bt_share2()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joyShare_ui_bt_share2();
	}

	public void G5_joyShare_ui_bt_end2()
	{
		((G5_OneLobbyJoypot)m_pCurLobby).G5_joyShare_ui_bt_end2();
	}

	public void CallBack_Move_Scene_Login_SetState_LoginFailed( bool _b)
	{
		// If LOGIN is already showing, SetCurScene returns early and the existing login controller
		// gets the failed state.
		SetCurScene(E_LOBBY_TYPE.LOGIN);
		((G5_OneLobbyLogin)m_pCurLobby).SetState_LoginFail();
	}
	public void CallBack_Move_Scene_Login(bool _b)
	{
		SetCurScene(E_LOBBY_TYPE.LOGIN);
	}
	/// <summary>
	/// These popup close callbacks ignore the answer and always move.
	/// </summary>
	public void CallBack_Move_Scene_Main(bool bRet)
	{
		SetCurScene(E_LOBBY_TYPE.MAIN);
	}

	public void CallBack_Move_Scene_MultiFind(bool bRet)
	{
		SetCurScene(E_LOBBY_TYPE.MULTI_LOBBY);
	}

	public void CallBack_Move_Scene_Prev(bool bRet)
	{
		// Goes through SetPrevScene, so the camera and popup parent stay as they were.
		SetPrevScene();
	}

	public void AfterJoySeedCare()
	{
		// Only the joy pot screen reacts after seed care.
		if (mCurLobby != E_LOBBY_TYPE.JOYPOT)
		{
			return;
		}

		((G5_OneLobbyJoypot)m_pCurLobby).AfterJoySeedCare();
	}

	public void SendREQ_GAME_INFO_Current()
	{
		// The request goes out only while a game scene exists on the GAME screen.
		if (IsPlayingGameState() == true && m_GameMain != null)
		{
			m_GameMain.SendREQ_GAME_INFO_Current();
		}
	}
}
