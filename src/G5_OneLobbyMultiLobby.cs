/*
 * Runs the multiplayer game-choice screen: a page of four ranking rows, the player's own row,
 * region tabs, a friend tab, the straight-win record and an offline cover. The constructor binds
 * the widgets by scene name. Start sets RankManager's static depth, mode and range, hands it the
 * row widgets with SetRankerNumber as the row-count callback, and requests rankings and
 * straight-win info. Every packet reaches RankManager before the room and win-info handlers here.
 * Tab and page buttons change RankManager state and request again, while RefreshPage locks buttons
 * and toggles the cover and spinner during a pending answer.
 */
using UnityEngine;



public class G5_OneLobbyMultiLobby : G5_OneLobbyBase
{

    // 버튼
    UIButton m_BtnNext;
    UIButton m_BtnPrev;

    // 리스트
    public static int m_nPageSize = 4;
    /// <summary>
    /// The row array is sized from m_nPageSize when the object is created, and each row's widgets
    /// are found by index, e.g. row 0 uses the objects ending in userPhoto0.
    /// </summary>
    public RankListData[] m_RankList = new RankListData[m_nPageSize];
    public int MaxTabButton = 6;
    SpriteText m_MyBest_Max;
    RankListData m_MyRank;
    int m_nCurListCount;

    private SpriteText[] m_LocalName;
    private UIRadioBtn m_BtnRankFriend;
    private UIRadioBtn[] m_BtnRankLocal = new UIRadioBtn[5];
    private SpriteText m_CurLocalName;

    private UnityEngine.GameObject m_OffLineCover;
    private UnityEngine.GameObject m_Spin2;
    public G5_OneLobbyMultiLobby()
    {
        for (int i = 0; i < m_nPageSize; ++i)
        {
            m_RankList[i] = new RankListData();
            m_RankList[i].m_Photo = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_sta_ran_userPhoto" + i).GetComponent<WebImageLoader>();
            m_RankList[i].m_Photo.gameObject.SetActiveRecursively(false);
            m_RankList[i].m_Name = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_ran_userName" + i).GetComponent<SpriteText>();
            m_RankList[i].m_Rank = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_ran_userRank" + i).GetComponent<SpriteText>();
            m_RankList[i].m_Score = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_ran_userScore" + i).GetComponent<SpriteText>();
        }

        m_MyRank = new RankListData();
        m_MyRank.m_MemberNo = 0;
        m_MyRank.m_Photo = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_img_photo").GetComponent<WebImageLoader>();
        m_MyRank.m_Name = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_name").GetComponent<SpriteText>();
        m_MyRank.m_Rank = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_rank").GetComponent<SpriteText>();
        m_MyRank.m_Score = null;
        m_BtnNext = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_bt_ran_next").GetComponent<UIButton>();
        m_BtnPrev = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_bt_ran_prev").GetComponent<UIButton>();
        RankManager.SetCurMaxDepth();
        int localCode = GlobalMyInfo.m_LocalInfo;
        m_LocalName = new SpriteText[RankManager.m_maxDepth];
        // Tabs are filled from the deepest region upward, and each step drops two decimal digits
        // of the region code: with depth 3 and code 123456, tab 2 shows region 123456, tab 1
        // region 1234 and tab 0 region 12.
        for (int i = (RankManager.m_maxDepth - 1); i >= 0; --i)
        {
            m_BtnRankLocal[i] = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_bt_rank" + (i)).GetComponent<UIRadioBtn>();
            m_BtnRankLocal[i].gameObject.SetActiveRecursively(true);

            m_LocalName[i] = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_rank" + (i)).GetComponent<SpriteText>();
            m_LocalName[i].Text = DataManager.GetRegionName(localCode);
            localCode /= 100;
        }
        // Tabs beyond the player's depth, up to index 4, are hidden; index 5 is the friend tab,
        // bound separately below.
        for (int i = RankManager.m_maxDepth; i < (MaxTabButton - 1); ++i)
        {
            m_BtnRankLocal[i] = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_bt_rank" + (i)).GetComponent<UIRadioBtn>();
            m_BtnRankLocal[i].gameObject.SetActiveRecursively(false);

        }
        // The deepest tab starts selected, matching the depth that Start gives RankManager.
        if (RankManager.m_maxDepth >= 1)
        {
            m_BtnRankLocal[RankManager.m_maxDepth - 1].Value = true;
        }
        m_BtnRankFriend = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_bt_rank5").GetComponent<UIRadioBtn>();

        m_MyBest_Max = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_best").GetComponent<SpriteText>();
        m_MyBest_Max.Text = "";
    }
    private void OpenItemShop()
    {
        G5_ItemShop.Init("UIpanalmgr", null, 30.0f, true);
    }
    private void Go_To_Multi_Random()
    {
        GlobalMyInfo.m_CountOfRevenge = 0;
        G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_RANDOM);
    }


    public override void Start()
    {
        G5_OneLobby.inst.m_IsPrevSceneIsMultiMatching = false;
        MultiEnemyList.Pop();
        G5_ItemShop.Release(false);

        // 최초값 설정

        RankManager.m_eDetailDepth = (enumAddressDepth)(RankManager.m_maxDepth - 1);
        // Each entry to the screen starts on the player's own range in multi ranking, at the
        // deepest region, from the first position.
        RankManager.m_eRankMode = enumRankMode.MULTI_RANK;
        RankManager.m_eButtonType = enumRankRange.ME;
        RankManager.ClearStartPos();

        m_CurLocalName = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_txt_adress").GetComponent<SpriteText>();
        m_CurLocalName.Text = DataManager.GetRegionName(RankManager.GetCurLocalCode());


        m_OffLineCover = UnityEngine.GameObject.Find("G5_multi_gamechoice_ui_cover");
        // The offline cover starts visible when keep-alive events are off.
        if (KeepAliveEventor.IsOn == false)
        {
            m_OffLineCover.SetActiveRecursively(true);
        }
        else
        {
            m_OffLineCover.SetActiveRecursively(false);
        }

        // These widgets are handed to RankManager, with SetRankerNumber as the callback that
        // receives the row count.
        RankManager.SetCurUI(ref m_RankList, m_nPageSize, SetRankerNumber);
        RankManager.SetCurUI_Mine(ref m_MyRank);

        //  1. 랭킹 받아 오기
        RankManager.SendReqRank();

        // 연승 정보 받기
        ST<G5_NetMgr>.inst().add_SendPacketQ(ST<G5_NetMgr>.inst().SendREQ_STRAIGHT_WIN_INFO);

        if (G5_ItemShop.m_Opened)
        {
            OpenItemShop();
        }

        Loading_Img.OffAll(35);

        // Takes an existing spinner from the scene, if there is one, so that Update does not
        // create a second.
        m_Spin2 = UnityEngine.GameObject.Find("com_spin2");
        SetMyPhoto();
        SetMyNickname();

        // 랭킹 불러온 후 친구 정렬
        RankMgr_Friends.Sorting_All();

        if (KeepAliveEventor.IsOn == false)
        {
            KeepAliver.Kick(eKeepAliveEvent.Kick_Resume);
        }
    }

    public void Refresh_Straight_win()
    {
        // Shows the best and the current straight-win counts, each formatted with its own
        // StringMgr string, joined by a slash.
        m_MyBest_Max.Text =
            System.String.Format(StringMgr.GetName(70000137), GlobalMyInfo.m_Straight_Win_Count_Max)
            + "/" +
            System.String.Format(StringMgr.GetDesc(70000137), GlobalMyInfo.m_Straight_Win_Count_Current);
    }

    //  리스트가 몇개나 되는지 도대체 알 수 없다.... - 확인 차...  Update 시 Refresh
    public void SetRankerNumber(int num)
    {
        // The row count drives paging, because fewer rows than the page size marks the last page
        // and blocks the next button.
        m_nCurListCount = num;
        RefreshPage();
    }

    public override void Update()
    {
        // If the server connection drops while an answer is pending, RankManager is told and the
        // page is refreshed so the buttons and cover update.
        if (RankManager.bWaitAnswer == true)
        {
            if (ST<G5_NetMgr>.inst().IsConnectGameServer() == false)
            {
                RankManager.SetDisconnectServer();
                RefreshPage();
            }
        }


        // One spinner is created while waiting and placed at the offline cover's position;
        // RefreshPage destroys it once the wait ends.
        if ((RankManager.bWaitAnswer == true) && (m_Spin2 == null))
        {
            m_Spin2 = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "com_spin2");
            m_Spin2.transform.localPosition = m_OffLineCover.transform.position;
        }

    }

    public override void Clear()
    {
        // Removes the spinner and drops RankManager's data.
        G5_OneLobby.inst.DestroyObj_Immediately("com_spin2");
        RankManager.ClearAllData();
    }

    // 페이지 갱신 - 보여주기

    void RefreshPage()
    {
        // 2. 버턴 잠궈주기..  머리 아프다..
        bool _Enable = !RankManager.bWaitAnswer;
        // Buttons are locked while RankManager waits for an answer.
        ControllEnableButton(_Enable);

        // The cover shows only when no answer is pending and either the ranking server reported an
        // error or the game server is disconnected.
        if (_Enable == true && (RankManager.m_bPRIVILIX_Ranking_Server_Error || !ST<G5_NetMgr>.inst().IsConnectGameServer()))
        {
            m_OffLineCover.SetActiveRecursively(true);
        }
        else
        {
            m_OffLineCover.SetActiveRecursively(false);
        }

        if ((_Enable == true) && (m_Spin2 != null))
            G5_OneLobby.inst.DestroyObj(m_Spin2);
    }

    //0:세계
    //1:국가
    //2:지역
    //3:지방
    //4:친구
    public void SendReqRankManager()
    {
        // 3. rankinfo에 링크 만 연결 시키면 끝~!     
        RankManager.SendReqRank();
        // RefreshPage reads the wait flag again right after the request, to lock or unlock the
        // buttons.
        RefreshPage();
    }

    //  협동 멀티 참여 - Question Mark
    private void Set_ANS_MAKE_FRIEND_ROOM(ref PACKET _ReceivedPacket)
    {
        ANS_MAKE_FRIEND_ROOM _Received = new ANS_MAKE_FRIEND_ROOM(ref _ReceivedPacket);
        ST<Util>.inst().Log("ANS_MAKE_FRIEND_ROOM AnsCode: " + (ANS_MAKE_FRIEND_ROOM.eAnsCode)_Received.AnsCode);
        Loading_Img.OffAll(36);
        G5_ItemShop.Release(true);

        // On success the player becomes host under their own nickname and the screen switches to
        // the friend lobby. Any other code shows a popup and reconnects.
        if (_Received.AnsCode == (short)ANS_MAKE_FRIEND_ROOM.eAnsCode.MAKE_FRIEND_ROOM_SUCCESS)
        {
            GlobalMyInfo.m_Invite.Host_Name = GlobalMyInfo.m_NickName;
            G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_FRIEND);
            return;
        }
        GlobalPopup.Popup(70000127, ePopupStyle._JustClose, 17.0f);
        G5_OneLobby.inst.Disconnect_n_ReConnect("MAKE_FRIEND_ROOM_FAIL", eKeepAliveEvent.Kick_Button);
    }

    //  멀티 참여 - 빨강 버튼 부분 - 친구모드도 사용중    
    private void Set_ANS_INSERT_GAMEROOM(ref PACKET _ReceivedPacket)
    {
        ANS_INSERT_GAMEROOM _Received = new ANS_INSERT_GAMEROOM(ref _ReceivedPacket);
        Loading_Img.OffAll(37);
        G5_ItemShop.Release(true);


        // Joining an existing room moves to the random lobby and asks for its user list, while
        // creating a new room only moves there. Both paths reset the revenge count in
        // Go_To_Multi_Random, and any other answer shows a popup.
        switch ((ANS_INSERT_GAMEROOM.eAnsCode)_Received.AnsCode)
        {
            //방에 들어가는 것에 성공했거나 방을 만들 때 - 성공 또는 방을 새로 만듬
            //  방을 만들지 않았으면 리스트를 받아 오고, 만들었으면 
            case ANS_INSERT_GAMEROOM.eAnsCode.SUCCESS_INSERT_GAMEROOM:
                Go_To_Multi_Random();

                //리스트를 받아 오는 부분
                ST<G5_NetMgr>.inst().SendREQ_GAMEROOMUSER_LIST();
                break;

            case ANS_INSERT_GAMEROOM.eAnsCode.CREATE_ROOM:
                Go_To_Multi_Random();
                break;

            default:
                GlobalPopup.Popup(70000004);
                break;
        }
    }





    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        // Every packet goes to RankManager first, whatever its protocol.
        RankManager.NetworkUpdate(ref _ReceivedPacket);
        TALTETIA_GAME_PROTOCOL _PtclType = (TALTETIA_GAME_PROTOCOL)_ReceivedPacket.GetPtcl();
        switch (_PtclType)
        {
            //   협동 멀티 참여 - 
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_MAKE_FRIEND_ROOM:
                Set_ANS_MAKE_FRIEND_ROOM(ref _ReceivedPacket);
                break;
            // 멀티 참여 - 빨강 버튼 부분
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_INSERT_GAMEROOM:
                Set_ANS_INSERT_GAMEROOM(ref _ReceivedPacket);
                break;
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_STRAIGHT_WIN_INFO:
                Refresh_Straight_win();
                break;
        }
    }

    public void G5_multi_gamechoice_ui_bt_ran_prev()
    {
        if (RankManager.bWaitAnswer == true)
        {
            return;
        }

        // 최소보다 작을 수 없음!!!
        if (RankManager.GetCurStart() <= 1)
        {
            return;
        }



        // In friend range the page move is followed by a new request here; in the other ranges
        // only MovePage is called.
        if ((int)RankManager.m_eButtonType == (int)enumRankRange.FRIEND)
        {
            if (RankManager.MoveFriendPage(false) == false)
            {
                return;
            }
            SendReqRankManager();
        }
        else
        {
            if (RankManager.MovePage(false) == false)
            {
                return;
            }
        }

    }

    public void G5_multi_gamechoice_ui_bt_ran_next()
    {
        if (RankManager.bWaitAnswer == true)
        {
            return;
        }
        // A page with fewer rows than the page size is the last one, e.g. 3 rows on a page of 4,
        // so next does nothing.
        if (m_nCurListCount < m_nPageSize)
        {
            return;
        }

        if ((int)RankManager.m_eButtonType == (int)enumRankRange.FRIEND)
        {
            if (RankManager.MoveFriendPage(true) == false)
            {
                return;
            }
            SendReqRankManager();
        }
        else
        {
            if (RankManager.MovePage(true) == false)
            {
                return;
            }
        }

    }

    public void ShowPageButton(bool _Show)
    {
        // Next is shown only when asked and the page is full; prev is hidden when the page starts
        // at rank 1.
        m_BtnNext.gameObject.SetActiveRecursively(_Show && !(m_nCurListCount < m_nPageSize));

        m_BtnPrev.gameObject.SetActiveRecursively(!(RankManager.GetStartRank() == 1));
    }

    // 버턴 잠궈주기..  호출 하나로 줄이기 위해서 적용
    public void ControllEnableButton(bool _Enable)
    {
        // Outside friend range the friend tab is deselected and enabled, then disabled again when
        // buttons are being locked.
        if ((int)RankManager.m_eButtonType != (int)enumRankRange.FRIEND)
        {
            m_BtnRankFriend.controlIsEnabled = true;
            m_BtnRankFriend.Value = false;

            if (_Enable == false)
            {
                m_BtnRankFriend.controlIsEnabled = _Enable;
            }
        }

        for (int i = 0; i < 5; ++i)
        {
            // The tab of the current depth is left alone so it stays selected. Other tabs are
            // deselected, and the lock expression is always false here, so all of them are
            // disabled. Enabling turns all five on, including hidden tabs beyond the player's
            // depth.
            if ((int)RankManager.m_eDetailDepth != i)
            {
                m_BtnRankLocal[i].controlIsEnabled = true;
                m_BtnRankLocal[i].Value = false;
                if (_Enable == false)
                {
                    m_BtnRankLocal[i].controlIsEnabled = (_Enable) && (i < RankManager.m_maxDepth);
                }
            }

        }
    }

    public void G5_multi_gamechoice_ui_bt_rank(enumAddressDepth _eDetailDepth)
    {
        // Choosing the active region tab again in own range does nothing. Otherwise paging
        // restarts, the label shows the new region's name and rankings are requested.
        if (RankManager.m_eDetailDepth == _eDetailDepth && RankManager.m_eButtonType == enumRankRange.ME)
        {
            return;
        }

        RankManager.ClearStartPos();
        RankManager.m_eDetailDepth = _eDetailDepth;
        RankManager.m_eButtonType = enumRankRange.ME;
        m_CurLocalName.Text = DataManager.GetRegionName(RankManager.GetCurLocalCode());

        SendReqRankManager();
    }

    public void G5_multi_gamechoice_ui_bt_rank5()
    {
        // The friend tab is marked by MAX_DEPTH together with FRIEND range.
        if ((int)RankManager.m_eDetailDepth == (int)enumAddressDepth.MAX_DEPTH
            && (int)RankManager.m_eButtonType == (int)enumRankRange.FRIEND)
        {
            return;
        }

        RankManager.ClearStartPos();
        RankManager.m_eDetailDepth = enumAddressDepth.MAX_DEPTH;
        RankManager.m_eButtonType = enumRankRange.FRIEND;
        m_CurLocalName.Text = StringMgr.GetName(70000052);

        SendReqRankManager();
    }

    public void G5_multi_gamechoice_ui_bt_ran_hsp(int _Index)
    {
        // Out-of-range indexes and empty rows, those with member number 0, return at once.
        if (_Index >= m_nPageSize || _Index < 0)
        {
            return;
        }

        if (m_RankList[_Index].m_MemberNo == 0)
            return;
    }
    public void SetMyPhoto()
    {
        if (m_MyRank.m_Photo != null)
        {
            // The photo URL is built from the player's member number.
            string sPath = fbUtil.get_PictureUrl(GlobalMyInfo.m_MemberNo);
            m_MyRank.m_Photo.SetImagePath(sPath);
        }
    }

    // 닉네임 설정
    public void SetMyNickname()
    {
        if (m_MyRank.m_Name != null)
        {
            m_MyRank.m_Name.Text = GlobalMyInfo.m_NickName;
        }
    }

}
