/*
 * Runs the one-on-one random-match lobby screen. Start looks up the scene's UI objects by name and
 * fills in the local player's side. It then restores any enemy already held in MultiEnemyList and
 * may ask the server for the room's user list. NetworkUpdate sends each incoming room packet to a
 * handler that fills or clears the enemy side and switches ready marks and buttons; when the room
 * starts, it spawns an effect that later calls multi_gamestart, which releases lobby objects and
 * launches play. The ready state is read back from whether the local ready mark is active, so the
 * ready and cancel buttons and that mark must change together. A queue timed by frame resends the
 * user-list request after a sync error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overrides Start, Update, NetworkUpdate and Clear of G5_OneLobbyBase, and leaves several ready
/// and enemy handlers virtual so a derived screen can change them.
/// </summary>
public class G5_OneLobbyMultiRandom : G5_OneLobbyBase
{
    //  [네트워크 관련]
    //  Swtich 케이스에 나타나있다.


    //  [UI]   
    protected SpriteText[] m_ContinueWinCount = new SpriteText[2];

    /// <summary>
    /// Set only when a start answer reports ROOM_START. Set_EVENT_LEAVE_USER reads it to decide
    /// whether to show a popup and reset the local controls, then clears it.
    /// </summary>
    bool m_IsAfterRoom_Start = false;   // ANS_START_GAME 이후에 Set

    /// <summary>
    /// Shows "count/MaxRevenge", for example "3/10".
    /// </summary>
    private SpriteText m_RevengeCount;  
    /// <summary>
    /// When GlobalMyInfo.m_CountOfRevenge reaches this value, the ready button stops sending. A
    /// count of 9 still allows a start; 10 sets m_CanRevenge false, and pressing ready then opens a
    /// popup whose close returns to the multi lobby.
    /// </summary>
    const int MaxRevenge = 10;
    /// <summary>
    /// Recomputed in RefreshRevengeCount, and forced back to true when the enemy leaves.
    /// </summary>
    bool m_CanRevenge = true;

    //
    private PackedSprite m_pSprMapDifficulty;


    ////////////              READY

    SpriteText[] m_UserName = new SpriteText[2];
    /// <summary>
    /// Index 0 is the ready button and index 1 is the cancel button.
    /// </summary>
    UIButton[] m_btnReady = new UIButton[2];
    /// <summary>
    /// The active flag of m_sprReadyMe is what IsReadyState returns, so showing or hiding it
    /// changes how every ready-guarded button behaves.
    /// </summary>
    protected UnityEngine.GameObject m_sprReadyMe;
    protected UnityEngine.GameObject m_sprReadyEnemy;


    /// <summary>
    /// One entry per wish-list slot 0 to 2, rebuilt by Refresh_Show_Equiped_Items.
    /// </summary>
    UnityEngine.GameObject[] m_MyItemSlot = new UnityEngine.GameObject[3];
    protected WebImageLoader[] m_Photo;
    private UIButton m_btnOpenItemShop;

    private SpriteText m_MyAddress;
    private SpriteText m_EnemyAddress;
    protected MultiEnemyState m_pEnemy;

    //-------------------------------------------------
    //      메세지 
    //-------------------------------------------------
	protected SpriteText m_Static_WaitingTime = new SpriteText();			// 하단 매칭 카운터

    //-------------------------------------------------
    //      ENEMY
    //-------------------------------------------------
    JoyObj_Enemy mEnemyJoy = null;

    /// <summary>
    /// The enemy's level icon prefab. It is destroyed and re-created on every ShowOtherUserLevel
    /// call and in Release.
    /// </summary>
    UnityEngine.GameObject mLevelIcon = null;
    UnityEngine.Transform mTransFormLevelIconParent = null;
    SpriteText mTxtOtherUserLevel = new SpriteText();
    /// <summary>
    /// This placeholder is replaced in Start by the scene's level group object.
    /// </summary>
    UnityEngine.GameObject mOtherUserLevelParent = new UnityEngine.GameObject();
    /// <summary>
    /// Rebuilds the enemy level icon from the level of m_pEnemy and then shows or hides the whole
    /// level group.
    /// </summary>
    public void ShowOtherUserLevel(bool _Show)
    {
        // The old icon is destroyed first, so repeated calls do not stack icons under the parent.
        if (mLevelIcon != null)
        {
            G5_OneLobby.inst.DestroyObj(mLevelIcon);
            mLevelIcon = null;
        }

        // With no enemy, level 0 is used, so the level-0 prefab is loaded and the text reads
        // "Lv.1".
        byte tOtherUserLevel = 0;
        if (m_pEnemy != null)
            tOtherUserLevel = m_pEnemy.User.Level;
        string openFile = "UI_data/prefab/classicon/G5_classicon_" + tOtherUserLevel;

        mLevelIcon = G5_OneLobby.inst.CreateObj(openFile, mTransFormLevelIconParent);
        // The stored level is zero-based: a level of 4 is shown as "Lv.5".
        mTxtOtherUserLevel.Text = string.Format("Lv.{0}", tOtherUserLevel + 1);
        // The icon is created even when _Show is false; only its parent is hidden.
        mOtherUserLevelParent.SetActiveRecursively(_Show);
    }




/// <summary>
/// Index 0 is the local player and index 1 the enemy; any index of 2 or more is ignored. In a
/// friend fight the label is always hidden. Otherwise an empty string hides the label and any other
/// text shows it.
/// </summary>
public void ShowContinueCount(int _index, string _string)
{
    if (_index >= 2) return;

    if(GlobalMyInfo.m_IsFightToFriend)
    {
        m_ContinueWinCount[_index].gameObject.SetActiveRecursively(false);
        return;
    }

    m_ContinueWinCount[_index].Text = _string;

    if (_string != string.Empty)
    {
        m_ContinueWinCount[_index].gameObject.SetActiveRecursively(true);
    }
    else
    {
        m_ContinueWinCount[_index].gameObject.SetActiveRecursively(false);
    }
}

protected void ShowReady_Mark(bool _Show)
{
    if( m_sprReadyMe != null)
        m_sprReadyMe.SetActiveRecursively(_Show);
}
protected void ShowReady_Mark_Enemy(bool _Show)
{
    if (m_sprReadyEnemy != null)
        m_sprReadyEnemy.SetActiveRecursively(_Show);
}

/// <summary>
/// Shows or hides m_btnReady[0] and forces its scale back to one each time.
/// </summary>
protected void ShowReady_Button(bool _Show)
{
    m_btnReady[0].gameObject.SetActiveRecursively(_Show);
    m_btnReady[0].transform.localScale = Vector3.one;
}

/// <summary>
/// Same as ShowReady_Button, but for the cancel button m_btnReady[1].
/// </summary>
protected void ShowReady_CancelButton(bool _Show)
{
    m_btnReady[1].gameObject.SetActiveRecursively(_Show);
    m_btnReady[1].transform.localScale = Vector3.one;
}

    /// <summary>
    /// Destroys the item slot objects, the enemy joypot and the level icon. multi_gamestart calls
    /// it before play starts.
    /// </summary>
    void Release()
	{
		for( int i = 0 ; i <3 ; ++i)
		{
			if( m_MyItemSlot[i] != null)
			{
				G5_OneLobby.inst.DestroyObj(m_MyItemSlot[i]);
			}
		}

        if (mEnemyJoy != null)
        {
            mEnemyJoy.Release();
            mEnemyJoy = null;
        }

        if (mLevelIcon != null)
        {
            G5_OneLobby.inst.DestroyObj(mLevelIcon);
            mLevelIcon = null;
        }
    }
    
    /// <summary>
    /// Rebuilds the three item icons from G5_ItemShop.m_WishList. Each slot's old object is
    /// destroyed before the shop code is checked, so a cleared entry also removes its icon.
    /// </summary>
    public void Refresh_Show_Equiped_Items()
    {
        for (int i = 0; i < 3; ++i)
        {
            int ShopCode = G5_ItemShop.m_WishList.Get(i);
            if (m_MyItemSlot[i] != null)
            {
                G5_OneLobby.inst.DestroyObj(m_MyItemSlot[i]);
            }

            // A shop code of 0 marks an empty slot, and no object is created for it.
            if (ShopCode == 0)
            {
                continue;
            }

            string open = "UI_data/prefab/itemShop/itemShop_" + ShopCode;
            // The parent is named by slot index, for example "G5_multi_randomM_ui_sta_item2" for
            // slot 2.
            m_MyItemSlot[i] = G5_OneLobby.inst.CreateObj(open, "G5_multi_randomM_ui_sta_item" + i);

            UIButton _button = m_MyItemSlot[i].GetComponent<UIButton>();
            // Each icon's button calls the method named G5_multi_randomM_ui_sta_item on the lobby
            // instance, by name.
            _button.scriptWithMethodToInvoke = G5_OneLobby.inst;
            _button.methodToInvoke = "G5_multi_randomM_ui_sta_item";
        }
    }

    /// <summary>
    /// Hides the counter in friend fights and returns early, leaving m_CanRevenge unchanged.
    /// Otherwise it recomputes m_CanRevenge from the global count and redraws the text.
    /// </summary>
    void RefreshRevengeCount()
    {
        if(GlobalMyInfo.m_IsFightToFriend)
        {
            m_RevengeCount.gameObject.SetActiveRecursively(false);
            return;
        }
        m_RevengeCount.gameObject.SetActiveRecursively(true);

        if (GlobalMyInfo.m_CountOfRevenge >= MaxRevenge)
            m_CanRevenge = false;
        else
            m_CanRevenge = true;

        RefreshRevengeCountText();
    }
    void RefreshRevengeCountText()
    {
        m_RevengeCount.Text = string.Format("{0}/{1}", GlobalMyInfo.m_CountOfRevenge, MaxRevenge);
    }


    public override void  Start()
    {
                // Unlocks the same two packet codes that multi_gamestart unlocks.
                ST<G5_NetMgr>.inst().PacketUnLock(20026);
                ST<G5_NetMgr>.inst().PacketUnLock(20020);

        m_IsAfterRoom_Start = false;
        // -- // Object Find 를 사용할 경우 -> 로비 일때는 활성화를 해줘야함 //-- //
        GameObject randomsel = GameObject.Find("G5_multi_randomM");
        randomsel.SetActiveRecursively(true);
        
                 // Restores the enemy kept from the previous game. If that entry is marked
                 // ReserveOut, it is popped and the rematch count starts again at zero.
                 m_pEnemy = MultiEnemyList.Get();
                 if (m_pEnemy != null && m_pEnemy.ReserveOut)
                 {
                     MultiEnemyList.Pop();
                     m_pEnemy = null;
                     GlobalMyInfo.m_CountOfRevenge = 0;
                 }


        ////////
		m_RevengeCount = GameObject.Find("G5_multi_randomM_txt_replay0").GetComponent<SpriteText>();
        // Needs m_RevengeCount from the line above, because RefreshRevengeCount uses it without a
        // null check.
        RefreshRevengeCount();

                ///
                mTransFormLevelIconParent = GameObject.Find("G5_multi_randomM_ui_sta_grade").transform;
                mOtherUserLevelParent = GameObject.Find("G5_multi_randomM_ui_lv");
                mTxtOtherUserLevel = GameObject.Find("G5_multi_randomM_ui_txt_lv").GetComponent<SpriteText>();
                // The level group stays hidden until an enemy is known; at this point the icon is
                // built for level 0.
                ShowOtherUserLevel(false);


        ////////////
        m_btnOpenItemShop = GameObject.Find("G5_multi_randomM_ui_sta_item").GetComponent<UIButton>();
        m_pSprMapDifficulty = GameObject.Find("G5_multi_randomM_ui_txtImg_mapLvBack").GetComponent<PackedSprite>();
        // The map difficulty value is used directly as the sprite frame index.
        m_pSprMapDifficulty.SetCurFrame((int)GlobalMyInfo.m_MapDiffiCulty);

        //////
		m_UserName = new SpriteText[2];
		m_Photo = new WebImageLoader[2];
		// Clears the names of both sides and hides both photos; the local photo is turned back on
		// right after the loop.
		for(byte i = 0; i < 2; ++i)
		{
			m_UserName[i] = GameObject.Find("G5_multi_randomM_ui_txt_userName"+i).GetComponent<SpriteText>();
			m_UserName[i].Text = string.Empty;

			m_Photo[i] = GameObject .Find("G5_multi_randomM_ui_img_userPhoto"+i).GetComponent<WebImageLoader>();
			m_Photo[i].gameObject.SetActiveRecursively(false);
		}
        m_Photo[0].gameObject.SetActiveRecursively(true);
        string sPhotoPath = fbUtil.get_PictureUrl(GlobalMyInfo.m_MemberNo);
        m_Photo[0].SetImagePath(sPhotoPath);



        //
        for (byte i = 0; i < 2; ++i)
        {
            string str = "G5_multi_randomM_ui_win" + i;
            this.m_ContinueWinCount[i] = GameObject.Find(str).GetComponent<SpriteText>();
            this.ShowContinueCount(i, string.Empty);

            this.m_btnReady[i] = GameObject.Find("G5_multi_randomM_ui_bt_ready" + i).GetComponent<UIButton>();
        }
            m_UserName[0].Text = GlobalMyInfo.m_NickName;
            // Each label is cleared inside the loop above, and then only the local player's streak
            // is written here.
            this.ShowContinueCount(0, string.Format(StringMgr.GetDesc(70000137), GlobalMyInfo.m_Straight_Win_Count_Current));
            /////
        m_Static_WaitingTime = GameObject.Find("G5_multi_randomM_ui_txt_counter").GetComponent<SpriteText>();
		m_sprReadyMe = GameObject.Find("G5_multi_randomM_ui_img_ready0");
		m_sprReadyEnemy = GameObject.Find("G5_multi_randomM_ui_img_ready1");


        m_MyAddress = GameObject.Find("G5_multi_randomM_ui_txt_userAddress0").GetComponent<SpriteText>();
        m_MyAddress.Text = DataManager.GetFullAddress(GlobalMyInfo.m_LocalInfo);
        m_EnemyAddress = GameObject.Find("G5_multi_randomM_ui_txt_userAddress1").GetComponent<SpriteText>();

        // Must run after the ready buttons, the shop button, the waiting text and the ready marks
        // have been found. ShowReady_Button and ShowReady_CancelButton use their buttons without
        // null checks.
        Initialize_AllControl();

        // Item icons and the shop appear only at or above the equip level limit; below it, the
        // shop button is hidden.
        if (GlobalMyInfo.nLevel >= ST<G5_Global>.inst().m_LimitLevelForEquip)
        {
            Refresh_Show_Equiped_Items();

            //
            if (GlobalMyInfo.m_IsRevenge)
            {
                G5_ItemShop.eInspectResult e = G5_ItemShop.Inspect_EnoughCoin_All();

                if (e != G5_ItemShop.eInspectResult.Success)
                {
                    G5_ItemShop.ClearWishList();
                    G5_ItemShop.m_WishList.Refresh();
                    Refresh_Show_Equiped_Items();
                    GlobalPopup.Popup(70000047, ePopupStyle._JustClose, 2.3f);
                }
            }
            else
            {
                if (G5_ItemShop.m_Opened)
                {
                    Open_ItemShop();
                }
            }
        }
        else
        {
            this.m_btnOpenItemShop.gameObject.SetActiveRecursively(false);
        }

        // An enemy restored from MultiEnemyList fills side 1 from the stored data. Its ready mark
        // is set after Initialize_AllControl has cleared it.
        if (m_pEnemy != null)
		{
            m_Photo[1].gameObject.SetActiveRecursively(true);
			m_UserName[1].Text = m_pEnemy.User.NickName;
            m_Photo[1].SetImagePath(fbUtil.get_PictureUrl(m_pEnemy.User.MemberNo));

            this.ShowContinueCount(1, string.Format(StringMgr.GetDesc(70000137), m_pEnemy.User.Current_Straight_win));
            this.ShowOtherUserLevel(true);
            m_EnemyAddress.Text = DataManager.GetFullAddress(GlobalMyInfo.m_LocalInfo_Enemy);
            UnityEngine.Debug.Log("RANDOM SCENE :  Enemy Ready " + m_pEnemy.isReady);

			ShowReady_Mark_Enemy(m_pEnemy.isReady);
		}
		else
		{
		}

        // Also called when m_pEnemy is null; in that case it only releases an old joypot.
        Refresh_EnemyJoyPot();
        // The enter flag makes the user-list request go out once, and the flag is then cleared.
        if (MultiEnemyList.GetEnter())
        {
            ST<G5_NetMgr>.inst().SendREQ_GAMEROOMUSER_LIST();
            MultiEnemyList.SetEnter(false, "SendREQ_GAMEROOMUSER_LIST()");
        }
    }

    #region "---------------------         Initialize         ---------------------"

    /// <summary>
    /// Puts the local controls back to the not-ready state: ready shown, cancel hidden, both marks
    /// off, waiting text empty.
    /// </summary>
    protected virtual void Initialize_AllControl()
    {
        
        ShowReady_Button(true);
        ShowReady_CancelButton(false);

        m_btnOpenItemShop.controlIsEnabled = true;
      
        m_Static_WaitingTime.Text = string.Empty;
        
        ShowReady_Mark(false);
        ShowReady_Mark_Enemy(false);
    }
    
    /// <summary>
    /// Clears side 1 and sets m_pEnemy to null before calling Refresh_EnemyJoyPot, so that call
    /// only releases the old joypot.
    /// </summary>
    protected virtual void Initialize_AllControl_Enemy()
    {
        m_UserName[1].Text = string.Empty;
        ShowContinueCount(1, string.Empty);
        m_Photo[1].gameObject.SetActiveRecursively(false);
        ShowOtherUserLevel(false);

        m_EnemyAddress.Text = string.Empty;

        m_pEnemy = null;

        Refresh_EnemyJoyPot();

        ShowReady_Mark_Enemy(false);
    }
    #endregion


    

    #region "---------------------         Network         ---------------------"
    //
    //  EVENT_LEAVE_USER                즉시 패킷 처리
    //  ANS_GAMEROOMUSER_LIST           즉시패킷 처리
    //
    //  ANS_INSERT_GAMEROOM             즉시 패킷 처리
    //  ANS_START_GAME                  즉시 패킷 처리

    //
    List<float> m_Retry_SendReq_GameRoomUser_List = new List<float>();
    /// <summary>
    /// Works through the retry list as a queue of countdowns in seconds. Only the first entry
    /// counts down each frame; when it reaches zero or less, the request is sent and the entry
    /// removed. An entry of 0 therefore fires on the next Update.
    /// </summary>
    public override void Update()
    {
        if (m_Retry_SendReq_GameRoomUser_List.Count > 0)
        {
            m_Retry_SendReq_GameRoomUser_List[0] -= Time.deltaTime;
            
            if (m_Retry_SendReq_GameRoomUser_List[0] <= 0)
            {
                SendREQ_GAMEROOMUSER_LIST();
                m_Retry_SendReq_GameRoomUser_List.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Called when the user list holds exactly two users; it does nothing here.
    /// </summary>
    protected virtual void ANS_GAMEROOMUSER_LIST_2_USER()
    {
    }

    /// <summary>
    /// ANS_START_GAME
    /// </summary>
    /// <param name="_ReceivedPacket"></param>
    protected virtual void Set_ANS_START_GAME(ref PACKET _ReceivedPacket)
    {
        // Loading indicator 0 is turned off for every answer code, before the switch.
        ANS_START_GAME packet = new ANS_START_GAME(ref _ReceivedPacket);
        Loading_Img.OffAll(0);

        switch ((ANS_START_GAME.eAnsCode)packet.AnsCode)
        {
            case ANS_START_GAME.eAnsCode.SUCCESS:
                {
                    // The answer concerns either this client's UID or the other player's, and only
                    // that side's ready state is changed.
                    bool bMe = false;

                    if (packet.Uid == GlobalMyInfo.m_UID)
                        bMe = true;

                    // START_TYPE means ready; any other start type is treated as a cancel.
                    if (packet.Start_Type == (byte)ANS_START_GAME.eStartType.START_TYPE)
                    {
                        if (bMe)
                            ReadyOn(true);
                        else
                        {
                            MultiEnemyList.SetReady(true);
                            ShowReady_Mark_Enemy(true);
                        }
                    }
                    else
                    {
                        if (bMe)
                            ReadyOn(false);
                        else
                        {
                            MultiEnemyList.SetReady(false);
                            ShowReady_Mark_Enemy(false);
                        }
                    }

                    // ROOM_START means the match is starting. The ready button is hidden, cancel
                    // is shown, and the map code chosen for the room is stored for play.
                    if (packet.Room_Type == (byte)ANS_START_GAME.eRoomType.ROOM_START)
                    {
                        ShowReady_Button(false);
                        ShowReady_CancelButton(true);
                        m_IsAfterRoom_Start = true;
                        GlobalMyInfo.m_StageData.CurrentMapCode = packet.MapCode;

                        m_Static_WaitingTime.Text = string.Empty;


                        // The start effect calls multi_gamestart by name when it ends, as the missing
                        // prefab's DestroyMySelf did.
                        DestroyMySelf start = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_ef_gamestart").AddComponent<DestroyMySelf>();
                        // The effect is found again by the name g5_ef_gamestart in
                        // Set_EVENT_LEAVE_USER and Clear, which destroy it at once.
                        start.m_ID = start.NameOfFunction = "multi_gamestart";
                        start.m_Delay = 2.0f;
                    }
                }
                break;

            // This case and the next two show the cancel button again; the first two also show a
            // message popup.
            case ANS_START_GAME.eAnsCode.Already_START_REQ_GAMEROOM:
                ShowReady_CancelButton(true);
                GlobalPopup.Popup(70000152);
                break;

            case ANS_START_GAME.eAnsCode.Already_READY_REQ_GAMEROOM:
                ShowReady_CancelButton(true);
                GlobalPopup.Popup(70000025);
                break;

            case ANS_START_GAME.eAnsCode.Wait_Another_Player:
                ShowReady_CancelButton(true);
                break;

            // Leaves every control as it is.
            case ANS_START_GAME.eAnsCode.NONE_REQ_GAMEROOM:
                break;

            // Any other code resets the local controls and shows a network popup that names the
            // code.
            default:
                Initialize_AllControl();
                GlobalPopup.PopupNetwork(70000153, "ANS_GAME_START AnsCode : " + (ANS_START_GAME.eAnsCode)packet.AnsCode);
                break;
        }
    
    }

    /// <summary>
    /// Fills in the local streak and the enemy side from the room's user list.
    /// </summary>
    private void Set_ANS_GAMEROOMUSER_LIST(ref PACKET _ReceivedPacket)
    {
        ANS_GAMEROOMUSER_LIST packet = new ANS_GAMEROOMUSER_LIST(ref _ReceivedPacket);

        Loading_Img.OffAll(1);
		// On a sync error, indicator 8 is shown and a zero-delay entry is queued, so Update
		// resends the request on the next frame.
		if( packet.AnsCode == (byte)ANS_GAMEROOMUSER_LIST.eAnsCode.Error_Sync)
		{
            //
            Loading_Img.On_Unlimit(8);
            m_Retry_SendReq_GameRoomUser_List.Add(0f);
			return;
		}
		else if( packet.AnsCode == (byte)ANS_GAMEROOMUSER_LIST.eAnsCode.Exist_No_Receiver)
		{
			return;
		}
	
		for(int i = 0; i < packet.UserCount; ++i)
		{
			GAMEROOMUSER _GameRoomUser = packet.User[i];

			ST<Util>.inst().Log("=== UID :" + _GameRoomUser.UID + ",StartState : " + (GAMEROOMUSER.eStartState)_GameRoomUser.StartState + "-------  MyUID : " + GlobalMyInfo.m_UID );
            
            // For the local entry, only the global streak values are updated; the on-screen label
            // is not redrawn here.
            if (_GameRoomUser.UID == GlobalMyInfo.m_UID)
            {
                GlobalMyInfo.m_Straight_Win_Count_Current = (int) _GameRoomUser.Current_Straight_win;
                GlobalMyInfo.m_Straight_Win_Count_Max = (int) _GameRoomUser.Max_Straight_win;
            }
			else
			{
                // 상대방 인 경우 표시
                GlobalMyInfo.m_LocalInfo_Enemy = _GameRoomUser.Local;
                // The entry is stored in MultiEnemyList and read back, so m_pEnemy points at the
                // stored copy.
                MultiEnemyList.Set(_GameRoomUser);
				m_pEnemy = MultiEnemyList.Get();

                // Must come after m_pEnemy is assigned, because the joypot is built from
                // m_pEnemy.User.
                Refresh_EnemyJoyPot();

                m_UserName[1].Text = m_pEnemy.User.NickName;
                m_Photo[1].SetImagePath(fbUtil.get_PictureUrl(m_pEnemy.User.MemberNo));
                m_Photo[1].gameObject.SetActiveRecursively(true);

                if (m_EnemyAddress != null)
                    m_EnemyAddress.Text = DataManager.GetFullAddress(GlobalMyInfo.m_LocalInfo_Enemy);

                this.ShowContinueCount(1, string.Format(StringMgr.GetDesc(70000103), m_pEnemy.User.Current_Straight_win));
                this.ShowOtherUserLevel(true);

                if (_GameRoomUser.StartState == (byte)GAMEROOMUSER.eStartState.START_STATE )
                    ShowReady_Mark_Enemy(true);
                else
                    ShowReady_Mark_Enemy(false);
			}
		}

        // The subclass hook runs only after every entry has been applied.
        if (packet.UserCount == 2)
        {
            ANS_GAMEROOMUSER_LIST_2_USER();
        }
    }

    /// <summary>
    /// Any leave answer goes straight back to the multi lobby; the packet is not read.
    /// </summary>
    private void Set_ANS_LEAVE_GAMEROOM(ref PACKET _ReceivedPacket)
    {
        // 매칭 화면으로 이동
        GoToMultiFind(true);
    }

    /// <summary>
    /// A leave event carrying this client's own UID is logged and ignored.
    /// </summary>
    protected virtual void Set_EVENT_LEAVE_USER(ref PACKET _ReceivedPacket)
    {
        EVENT_LEAVE_USER packet = new EVENT_LEAVE_USER(ref _ReceivedPacket);

        if (packet.UID == GlobalMyInfo.m_UID)
        {
            ST<Util>.inst().Log("EVENT_LEAVE_USER  SAME UID !!!!" + GlobalMyInfo.m_UID);
            return;
        }


        // Only a leave after the room has started shows a popup and returns the local side to
        // not-ready.
        if (m_IsAfterRoom_Start)            // << 레디 후에 오는 것
        {
            GlobalPopup.Popup(70000134);
            m_IsAfterRoom_Start = false;
            Initialize_AllControl();
        }
        else
        { }

        // When the enemy leaves, the rematch count goes back to zero, and only the text is
        // redrawn. m_CanRevenge is set back to true along with the count.
        GlobalMyInfo.m_CountOfRevenge = 0;
        m_CanRevenge = true;
        RefreshRevengeCountText();
        ////////
        G5_OneLobby.inst.DestroyObj_Immediately("g5_ef_gamestart");
        Initialize_AllControl_Enemy();
    }

    /// <summary>
    /// Success asks for the user list through the net manager directly, without the loading
    /// indicator that the private SendREQ_GAMEROOMUSER_LIST turns on.
    /// </summary>
    private void Set_ANS_INSERT_GAMEROOM(ref PACKET _ReceivedPacket)
    {
        ANS_INSERT_GAMEROOM packet = new ANS_INSERT_GAMEROOM(ref _ReceivedPacket);


        switch ((ANS_INSERT_GAMEROOM.eAnsCode)packet.AnsCode)
        {
            case ANS_INSERT_GAMEROOM.eAnsCode.SUCCESS_INSERT_GAMEROOM:
                {
                    ST<G5_NetMgr>.inst().SendREQ_GAMEROOMUSER_LIST();
                }
                break;

            default:
                {
                    GlobalPopup.Popup(70000004);
                }
                break;
        }
    }
#endregion

#region "---------------------         Event         ---------------------"
    /// <summary>
    /// Protocols not listed here are ignored on this screen.
    /// </summary>
    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        TALTETIA_GAME_PROTOCOL e = (TALTETIA_GAME_PROTOCOL)_ReceivedPacket.GetPtcl();
        switch (e)
        {
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_INSERT_GAMEROOM:
                Set_ANS_INSERT_GAMEROOM(ref _ReceivedPacket);
                break;

            case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_LEAVE_USER:
                Set_EVENT_LEAVE_USER(ref _ReceivedPacket);
                break;

            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_LEAVE_GAMEROOM:
                Set_ANS_LEAVE_GAMEROOM(ref _ReceivedPacket);
                break;

            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAMEROOMUSER_LIST:
                Set_ANS_GAMEROOMUSER_LIST(ref _ReceivedPacket);
                break;

            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_START_GAME:
                Set_ANS_START_GAME(ref _ReceivedPacket);
                break;
        }
    }
    /// <summary>
    /// Shows ready or not-ready as a whole: when _On is true, the ready button is hidden and the
    /// cancel button and ready mark are shown.
    /// </summary>
    private void ReadyOn( bool _On )
	{        
        ShowReady_Button( !_On );
        ShowReady_CancelButton( _On);
        ShowReady_Mark(_On);
    }

    /// <summary>
    /// Sends a ready request and hides the ready button. The ready mark appears only when the
    /// server's start answer calls ReadyOn.
    /// </summary>
    public virtual void Push_ReadyButton()
    {
        if (IsReadyState()) return;

        // When the rematch limit has been reached, no request is sent. The popup's close callback
        // goes to the multi lobby.
        if (!m_CanRevenge)
        {
            GlobalPopup.Popup(70000152, ePopupStyle._JustClose, GoToMultiFind);
            return;
        }

        SendReq_Start_Game(REQ_START_GAME.eStartType.START_TYPE);

        ShowReady_Button(false);
    }

    /// <summary>
    /// Sends a cancel request only while the ready mark is shown.
    /// </summary>
    public virtual void Push_ReadyCancelButton()
    {
        if (!IsReadyState()) return;

        SendReq_Start_Game(REQ_START_GAME.eStartType.CANCLE_TYPE);

        ShowReady_CancelButton(false);
    }

/// <summary>
/// Reads the legacy active flag of the ready mark, so it depends on Start having found
/// m_sprReadyMe.
/// </summary>
public bool IsReadyState()
{
    return m_sprReadyMe.active;
}

/// <summary>
/// Leaving is refused while ready. Otherwise a leave request is sent, and the screen changes only
/// when ANS_LEAVE_GAMEROOM arrives.
/// </summary>
public virtual void G5_multi_randomM_ui_bt_prevScene()
{
    if (IsReadyState())
    {
        GlobalPopup.Popup(70000171);
        return;
    }

    SendREQ_LEAVE_GAMEROOM(true);
}

/// <summary>
/// bRet is not read; the bool parameter lets this method serve as a popup close callback.
/// </summary>
void GoToMultiFind(bool bRet)
{
    G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_LOBBY);
    G5_OneLobby.inst.m_IsPrevSceneIsMultiMatching = false;
    GlobalMyInfo.m_IsFightToFriend = false;
}

///////////////////////////////          Item

public void Open_ItemShop()
{
    // The shop is released before the ready check, so a refused open still closes any shop already
    // showing.
    G5_ItemShop.Release(false);

    if (IsReadyState())
    {
        GlobalPopup.Popup(70000171);
        return;
    }


    // After_Close is passed as the callback for when the shop closes.
    G5_ItemShop.Init("G5_multi_randomM", After_Close, 10.0f, false);
}

/// <summary>
/// Redraws the item icons and shows the ready button again.
/// </summary>
public virtual void After_Close()
{        
    Refresh_Show_Equiped_Items();
    ShowReady_Button(true);
}
/////////////////

public void multi_gamestart()
{        
            ST<G5_NetMgr>.inst().PacketUnLock(20026);
            ST<G5_NetMgr>.inst().PacketUnLock(20020);

    // Clears the abnormal-exit flag before play begins.
    GlobalMyInfo.Set_IsAbnormalGameExit(false, 3);

    // Lobby objects are released before equipment is applied and the adventure scene starts.
    Release();
    GlobalMyInfo.ApplyEquipItem();

    G5_OneLobby.inst.PlayAdventure();

    GlobalPopup.Just_ShutDown();
}
#endregion


#region "---------------------         UI_Control         ---------------------"
/// <summary>
/// Only shows the refusal popup while ready; otherwise it does nothing.
/// </summary>
public void G5_multi_randomM_ui_bt_userPhotoBack()
{
    if (IsReadyState())
    {
        GlobalPopup.Popup(70000171);
        return;
    }
}

public virtual void G5_multi_randomM_ui_bt_userPhotoBack1()
{
    if (IsReadyState())
    {
        GlobalPopup.Popup(70000171);
        return;
    }

    
    if (m_pEnemy != null)
    {
    }
}
#endregion

#region "---------------------         Enemy Photo & JoyPot         ---------------------"

/// <summary>
/// Always releases the old joypot first, then builds a new one only when an enemy is known.
/// </summary>
protected void Refresh_EnemyJoyPot()
{
    if (mEnemyJoy != null)
    {
        mEnemyJoy.Release();
        mEnemyJoy = null;
    }

    if (m_pEnemy == null)
    {
        return;
    }


    mEnemyJoy = new JoyObj_Enemy();
    mEnemyJoy.Initialize(m_pEnemy.User.PotCode, m_pEnemy.User.JoypotCode, m_pEnemy.User.SeedLevel, "G5_multi_randomM_ui_joy");
    mEnemyJoy.Refresh();
}
#endregion


#region "---------------------         Clear         ---------------------"
/// <summary>
/// Turns off loading indicator 2, destroys the start effect, then empties and nulls the retry queue
/// that Update reads.
/// </summary>
public override void Clear()
{
    Loading_Img.OffAll(2);

    G5_OneLobby.inst.DestroyObj_Immediately("g5_ef_gamestart");
    m_Retry_SendReq_GameRoomUser_List.Clear();
    m_Retry_SendReq_GameRoomUser_List = null;
}
#endregion

#region "---------------------         SendREQ         ---------------------"
/// <summary>
/// bRet is not read.
/// </summary>
void SendREQ_LEAVE_GAMEROOM( bool bRet)
{
    ST<G5_NetMgr>.inst().SendREQ_LEAVE_GAMEROOM();
}

/// <summary>
/// Every request, ready or cancel, picks a random multi map of the current difficulty and sends its
/// code. Loading indicator 9 is turned on before sending.
/// </summary>
protected void SendReq_Start_Game(REQ_START_GAME.eStartType _StartType)
{
    Loading_Img.On_Unlimit(9);
            MapData_Multi tMapData = DataManager.Get_Random_StageData_Multi_ByDifficulty(GlobalMyInfo.m_MapDiffiCulty);
        ST<G5_NetMgr>.inst().SendREQ_START_GAME(tMapData.MapCode, _StartType);
}

/// <summary>
/// Sends the user-list request and shows loading indicator 10; Update's retry path uses it.
/// </summary>
private void SendREQ_GAMEROOMUSER_LIST()
{
    ST<G5_NetMgr>.inst().SendREQ_GAMEROOMUSER_LIST();
    Loading_Img.On_Unlimit(10);
}
#endregion
}
