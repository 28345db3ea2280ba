/*
 * Builds the multiplayer match result screen from the shared GlobalMyInfo state and the current
 * entry of MultiEnemyList, which may be null and is guarded for wherever the enemy is read. Start
 * runs Initialize_UI, which finds scene objects by name and fills names, revenge count, coins,
 * experience, level icons, emblems, streaks, photos and addresses. Start then sends a coin info
 * request, unless the previous game ended abnormally. NetworkUpdate reacts to leave-room packets
 * by popping the enemy and returning to the multi lobby, and to level packets by rewriting the
 * rank labels. The replay button checks coins and the revenge limit before switching scenes, and
 * Clear destroys the objects this screen created.
 */
using UnityEngine;
using System;

public class G5_OneLobbyMultiResult : G5_OneLobbyBase {
    UIButton m_btnRevenge;
    SpriteText m_RevengeCount;
    GameObject m_myGrade;
    SpriteText m_MyGradeTxt;
    GameObject mCurLevelIcon;
    GameObject mNextLevelIcon;
    GameObject mCoinEff0;
    GameObject mMyWin;
    GameObject mMyLose;
    UIButton m_btnEmblem;
    GameObject mObtainedEmblem;
    int mCurEmb;
    GameObject mEmblemEff;
    SpriteText[] m_UserName = new SpriteText[2];
    SpriteText[] m_ContinueWinCount = new SpriteText[2];
    JoyObj_Enemy mEnemyJoy;
    GameObject mLevelIcon;
    Transform mTransFormLevelIconParent;
    SpriteText m_MyAddress;
    SpriteText m_EnemyAddress;
    //======      Custom     =========
    private bool m_CanRevenge = true;

    //상대방 레벨 변수
    SpriteText mTxtOtherUserLevel = new SpriteText();
    GameObject mOtherUserLevelParent = new GameObject();

    WebImageLoader[] mUserPhoto = new WebImageLoader[2];
    MultiEnemyState m_pEnemy;
    SpriteText mTxtRelativeRank;
    #region public functions
    //상대방 레벨 표시(새로운 레벨 서버 히스토리 적용을 위함)
    public void ShowOtherUserLevel(bool _Show)
    {
        // With no enemy the level stays 0, so the icon path ends in "_0" and the label reads
        // "Lv.1". Level + 1 is computed as an int, so a byte level of 255 shows "Lv.256" rather
        // than wrapping.
        byte Level = 0;
        if( m_pEnemy != null )
        {
            Level = m_pEnemy.User.Level;
        }

        string LevelIconPath = "UI_data/prefab/classicon/G5_classicon_" + Level.ToString();
        // The previous icon is destroyed before a new one is created, so repeated calls from
        // Initialize_UI, NetworkUpdate and Clear replace the icon instead of stacking copies. The
        // _Show flag only controls the label parent.
        if (mLevelIcon != null)
        {
            G5_OneLobby.inst.DestroyObj(mLevelIcon);
            mLevelIcon = null;
        }

        mLevelIcon = G5_OneLobby.inst.CreateObj(LevelIconPath, mTransFormLevelIconParent);
        
        mTxtOtherUserLevel.Text = string.Format("Lv.{0}",Level + 1);

        mOtherUserLevelParent.SetActiveRecursively(_Show);
    }
    
    //모두 성공 횟수를 표시한다.
    public void ShowContinueCount(int _index, string _string)
    {
        // Only slots 0 and 1 exist, one for the player and one for the enemy. A higher index is
        // reported to the server and the label is left unchanged.
        if( 2 <= _index )
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Index is over!! ");
            return;
        }
        m_ContinueWinCount[_index].Text = _string;
        // An empty string hides the label, which is how Initialize_UI blanks both slots before
        // filling them.
        if(_string != string.Empty)
        {
            m_ContinueWinCount[_index].gameObject.SetActiveRecursively(true);
        }
        else
        {
            m_ContinueWinCount[_index].gameObject.SetActiveRecursively(false);
        }
    }
    #endregion
    #region override functions
    public override void Start()
    {
        Initialize_UI();

        // 비정상 종료에 대한 팝업이 있으면 보여준다..
        bool bIsAbnormalGameExit = GlobalMyInfo.m_IsAbnormalGameExit;
        // After an abnormal exit the flag is cleared first, so the popup shows once, and the scene
        // goes back to the multi lobby. The coin info request is sent only on the normal path.
        if (true == bIsAbnormalGameExit)
        {
            GlobalMyInfo.Set_IsAbnormalGameExit(false, 2);
            G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_LOBBY);
            GlobalPopup.Popup(70000240); // 대결 매칭 중 종료
        }
        else
        {
            ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
        }
    }

    // 화면에 보일 UI초기화
    void Initialize_UI()
    {
        // 만약 3턴 동안 풀버킷된 상태를 유지하여 랭킹이 초기화 되었다면 팝업창에 알려준다..
        if (true == GlobalMyInfo.m_ReserveResetRankingAlram)
        {
            // The flag is cleared after the popup so the ranking reset notice appears only once.
            GlobalPopup.Popup(70000222); // 랭킹이 초기화 되었습니다
            GlobalMyInfo.m_ReserveResetRankingAlram = false;
        }
        // 적 정보
        MultiEnemyList.SetReady(false);
        // m_pEnemy may be null here, and every later use of it in this class is guarded.
        m_pEnemy = MultiEnemyList.Get();

        // This must follow the enemy lookup because the joypot is built from m_pEnemy.User.
        Refresh_EnemyJoyPot();
        if (mEnemyJoy != null)
            mEnemyJoy.SetJoyPotSmile(true);

        m_btnRevenge = GameObject.Find("G5_multiClear_ui_bt_replay").GetComponent<UIButton>();

        //레벨 아이콘 가져옴.
        mTransFormLevelIconParent = GameObject.Find("G5_multiClear_ui_sta_grade").transform;
        // These two objects must be found before ShowOtherUserLevel, which writes into them.
        mOtherUserLevelParent = GameObject.Find("G5_multiClear_ui_lv");
        mTxtOtherUserLevel = GameObject.Find("G5_multiClear_ui_txt_lv").GetComponent<SpriteText>();
        ShowOtherUserLevel(true);
        
        // Both name labels are blanked first, so the enemy slot stays empty when there is no
        // enemy.
        for (uint i = 0; i < 2; i++)
        {
            string NameText = "G5_multi_ui_txt_userName" + i;
            m_UserName[i] = GameObject.Find(NameText).GetComponent<SpriteText>();
            m_UserName[i].Text = string.Empty;
        }
        m_UserName[0].Text = GlobalMyInfo.m_NickName;
        if( m_pEnemy != null )
            m_UserName[1].Text = m_pEnemy.User.NickName;

        //재대결횟수
        //재대결 횟수는 1through10 이다. 친구대결은 횟수가 없다!
        int nMaxRevengeCount = 10;
        m_RevengeCount = GameObject.Find("G5_multiClear_ui_txt_replay0").GetComponent<SpriteText>();
        // A friend match resets the revenge count and hides its label. A random match adds one on
        // each visit to this screen and clamps at 10. For example, 3 becomes 4 and shows "4 / 10"
        // with revenge still allowed, while 9 becomes 10, shows "10 / 10" and sets m_CanRevenge to
        // false.
        if (GlobalMyInfo.m_IsFightToFriend == true)
        {
            GlobalMyInfo.m_CountOfRevenge = 0;
            m_RevengeCount.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_RevengeCount.gameObject.SetActiveRecursively(true);
            GlobalMyInfo.m_CountOfRevenge++;
            //횟수가 초과된 경우
            if (GlobalMyInfo.m_CountOfRevenge >= nMaxRevengeCount)
            {
                GlobalMyInfo.m_CountOfRevenge = nMaxRevengeCount;
                m_CanRevenge = false;
            }
            else
                m_CanRevenge = true;
            m_RevengeCount.Text = string.Format("{0} / {1}", GlobalMyInfo.m_CountOfRevenge, nMaxRevengeCount);
        }

        //코인
        SpriteText txt_coin = GameObject.Find("G5_multiClear_ui_txt_coin").GetComponent<SpriteText>();

        // The format pads to two digits: a bonus total of 5 shows "x05", and 120 shows "x120".
        string strBonusCoin = string.Format("x{0:00}", (GlobalMyInfo.m_WinBonusCoin + GlobalMyInfo.m_Straight_Win_BonusCoin));

        
        //Custom _ 2x
        if (G5_GameUI.m_BettingUpgrade == true && GlobalMyInfo.m_IsMultiWin == true)
        {
            // The x2 marker shows only when the betting upgrade is set and the player won. In
            // every other case it is hidden.
            GameObject x2 = GameObject.Find("G5_multiClear_ui_x2_0");

            x2.SetActiveRecursively(true);
        }

        else
        {
            GameObject x2 = GameObject.Find("G5_multiClear_ui_x2_0");

            x2.SetActiveRecursively(false);
        }
        txt_coin.Text = strBonusCoin;


        //나의 경험치 및 레벨업!!
        m_MyGradeTxt = GameObject.Find("G5_multiClear_ui_txt_grade").GetComponent<SpriteText>();
        // Each value is zero-padded to six digits: 1234 of 5000 shows "001234/005000".
        m_MyGradeTxt.Text = string.Format("{0:000000}/{1:000000}", GlobalMyInfo.GetCurExp(), GlobalMyInfo.GetNextLevelExp());
        if ((GlobalMyInfo.m_WinBonusCoin + GlobalMyInfo.m_Straight_Win_BonusCoin) > 0)
        {
            // The coin effect is created only when the combined bonus is positive, so mCoinEff0
            // keeps its earlier value otherwise.
            mCoinEff0 = G5_OneLobby.inst.CreateObj("effect_prefab/ui_effect_coin", "G5_multiClear_ui_prefab_coin0");
        }
        //win lose
        mMyWin = GameObject.Find("jp_effect_win0");
        mMyLose = GameObject.Find("jp_effect_lose0");
        if (GlobalMyInfo.m_IsMultiWin)
        {
            // The fireworks object is not kept in a field, so Clear does not destroy it. The win
            // or lose sound is muted whenever the option screen's effect sound flag is off.
            G5_OneLobby.inst.CreateObj("effect_prefab/g5_fireworks", G5_OneLobby.inst.GetCurDlg().transform);
            mMyWin.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
            mMyLose.SetActiveRecursively(false);
        }
        else
        {
            ST<G5_GameGuideMgr>.inst().ShowGuide(GuideData.GuideType.PAY_ITEM_GIVE1, false);
            mMyWin.SetActiveRecursively(false);
            mMyLose.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
        }

        //남은 블럭
        for (uint i = 0; i < 2; i++)
        {
            // The player's slot 0 reads m_Receive_CountOfRemainBlock instead of the array entry.
            // Slot 1 reads m_CountOfRemainBlock[1].
            uint cntOfRemainBlock = GlobalMyInfo.m_CountOfRemainBlock[i];
            if (0 == i)
                cntOfRemainBlock = GlobalMyInfo.m_Receive_CountOfRemainBlock;

            SpriteText RemainBlock = GameObject.Find("G5_multiClear_ui_txt_block" + i).GetComponent<SpriteText>();
            RemainBlock.Text = string.Format("x{0}", cntOfRemainBlock);
        }


        //Grade Bar 
        m_myGrade = GameObject.Find("G5_multiClear_ui_prog_grade0");
        m_myGrade.GetComponent<UIProgressBar>().Value = GlobalMyInfo.GetNextLevelRate();
        m_MyGradeTxt.Text = string.Format("{0:000000}/{1:000000}", GlobalMyInfo.GetCurExp(), GlobalMyInfo.GetNextLevelExp());


        // The current and next level icons are loaded into two fixed slots named for grade0 and
        // grade1.
        int CurLevel = GlobalMyInfo.nLevel;
        //Level Icon
        mCurLevelIcon = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_" + CurLevel.ToString(), "G5_multiClear_ui_prefab_grade0");
        int NextLevelNumber;
        // Level 68 is treated as the top, so the next icon repeats it: level 67 shows icons 67 and
        // 68, while level 68 shows 68 twice.
        if(CurLevel == 68)
        {
            NextLevelNumber = CurLevel; //최대 레벨일 경우 같은 레벨의 레벨아이콘을 보여준다.
        }
        else
        {
            NextLevelNumber = CurLevel + 1;
        }

        mNextLevelIcon = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_" + NextLevelNumber.ToString(), "G5_multiClear_ui_prefab_grade1");

        //Emblem
        m_btnEmblem = GameObject.Find("G5_multiClear_ui_dia_emblum").GetComponent<UIButton>();
        // With no newly obtained emblems the emblem button is hidden. Otherwise browsing starts at
        // index 0 and the changed flag is raised.
        if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
            m_btnEmblem.gameObject.SetActiveRecursively(false);
        else
        {
            m_btnEmblem.gameObject.SetActiveRecursively(true);
            mCurEmb = 0;
            RefreshCurEmb();
            GlobalMyInfo.m_bChangedEmblem = true;
        }

        //연승
        for (int i = 0; i < 2; i++)
        {
            string name = "G5_multiClear_ui_win" + i;
            m_ContinueWinCount[i] = GameObject.Find(name).GetComponent<SpriteText>();
            ShowContinueCount(i, string.Empty);
        }

        // Streak counts are filled only for random matches, using the format string from
        // StringMgr. The enemy's count is filled only when an enemy exists.
        if ( GlobalMyInfo.m_IsFightToFriend == false )
        {
            ShowContinueCount(0, string.Format(StringMgr.GetDesc(70000103), GlobalMyInfo.m_Straight_Win_Count_Current));
            if( m_pEnemy != null )
                ShowContinueCount(1, string.Format(StringMgr.GetDesc(70000103), m_pEnemy.User.Current_Straight_win));
        }
        
        //Photo
        mUserPhoto[0] = GameObject.Find("G5_multiClear_ui_img_userPhoto0").GetComponent<WebImageLoader>();
        mUserPhoto[1] = GameObject.Find("G5_multiClear_ui_img_userPhoto1").GetComponent<WebImageLoader>();

        // Both photos are loaded from URLs that fbUtil builds from member numbers.
        string photo_url = fbUtil.get_PictureUrl(GlobalMyInfo.m_MemberNo);
        mUserPhoto[0].SetImagePath(photo_url);
        if (m_pEnemy != null)
            mUserPhoto[1].SetImagePath(fbUtil.get_PictureUrl(m_pEnemy.User.MemberNo));


        //address
        m_MyAddress = GameObject.Find("G5_multiClear_ui_txt_userAddress0").GetComponent<SpriteText>();
        m_MyAddress.Text = DataManager.GetFullAddress(GlobalMyInfo.m_LocalInfo);
        m_EnemyAddress = GameObject.Find("G5_multiClear_ui_txt_userAddress1").GetComponent<SpriteText>();
        m_EnemyAddress.Text = DataManager.GetFullAddress(GlobalMyInfo.m_LocalInfo_Enemy);

        //레벨업	

        if (GlobalMyInfo.m_bIsLeveUp == true)
        {
            // The level-up popup appears only below level 58, but the guide is shown on every
            // level-up.
            if (GlobalMyInfo.nLevel < 58)
            {
                GlobalPopup.Popup(70000120);
            }
            ST<G5_GameGuideMgr>.inst().ShowGuide(GuideData.GuideType.PAY_ITEM_USE, false);
        }

        //상대 상대적 랭크 세팅
        mTxtRelativeRank = GameObject.Find("G5_multiClear_ui_txt_lv1").GetComponent<SpriteText>();
        mTxtRelativeRank.gameObject.SetActiveRecursively(false);
        SetMyLevel_RelativeRank();
    }


    /// <summary>
    /// Shows the emblem at mCurEmb, replacing the previous one. The prefab path combines the emblem
    /// code and its level, so code 12 at level 3 loads "emblum_12_3".
    /// </summary>
    void RefreshCurEmb()
    {
        G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
        int emb_code = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;
        mObtainedEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_" + emb_code + "_" + GlobalMyInfo.GetEmblemLevel(emb_code), m_btnEmblem.transform, new Vector3(-4.2f, 0, -0.3f));
        // Clicking the emblem calls the method of this name on G5_OneLobby.inst rather than on
        // this screen.
        mObtainedEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
        mObtainedEmblem.GetComponent<UIButton>().methodToInvoke = "G5_multiClear_ui_dia_emblum";
        string emb_name = GlobalMyInfo.GetEmblemNameString(emb_code);
        string emb_desc = GlobalMyInfo.GetEmblemDescString(emb_code, true);
        GameObject.Find("G5_multiClear_ui_emblumTxt0").GetComponent<SpriteText>().Text = emb_name;
        GameObject.Find("G5_multiClear_ui_emblumTxt1").GetComponent<SpriteText>().Text = emb_desc;

        mEmblemEff = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_emblem_get");
    }

    public void G5_multiClear_ui_dia_emblum()
    {
        // Each press moves to the next emblem and hides the button once past the end. With two
        // emblems, the first press shows index 1 and the second hides the button.
        mCurEmb += 1;
        if (mCurEmb >= GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count)
            m_btnEmblem.gameObject.SetActiveRecursively(false);
        else
            RefreshCurEmb();
    }

    /// <summary>
    /// Destroys the icons, effects and emblem made by this screen and releases the enemy joypot. It
    /// then calls ShowOtherUserLevel(false), which hides the level label but still rebuilds its
    /// icon.
    /// </summary>
    public override void Clear()
    {
        G5_OneLobby.inst.DestroyObj(mCurLevelIcon);
        G5_OneLobby.inst.DestroyObj(mNextLevelIcon);
        G5_OneLobby.inst.DestroyObj(mCoinEff0);
        G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
        G5_OneLobby.inst.DestroyObj(mEmblemEff);
        G5_OneLobby.inst.mMyInfo.JoypotSmile(false);
        if (mEnemyJoy != null)
        {
            mEnemyJoy.Release();
            mEnemyJoy = null;
        }

        //상대 레벨 숨김
        ShowOtherUserLevel(false);
        // Forces a full garbage collection after the screen's objects are released.
        System.GC.Collect();
    }

    private void CallBack_SendREQ_LEAVE_GAMEROOM(bool bRet)
    {
        // Used as the popup callback. It ignores bRet and always sends the leave request.
        ST<G5_NetMgr>.inst().SendREQ_LEAVE_GAMEROOM();
    }

    public void Goto_MultiFind()
    {
        // 멀티 플레이 로비 씬으로!!  
        G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_LOBBY);
    }

    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        UInt16 protocol = _ReceivedPacket.GetPtcl();
        switch (protocol)
        {
            // For this protocol number the only effect is turning on the player's joypot smile.
            case 20043:
                {
                    G5_OneLobby.inst.mMyInfo.JoypotSmile(true);
                } break;
            case (UInt16)E_PROTOCOL.C2S_REQ_LEAVE_GAMEROOM: //20157:
                {
                    // The revenge count is reset and the enemy popped when the leave request
                    // passes through here.
                    GlobalMyInfo.m_CountOfRevenge = 0;
                    MultiEnemyList.Pop();
                } break;
            // 멀티 게임이 룸에서 한명이 나가거나 혹은 설정비용보다 자신의
            // 보유코인이 적은경우 결과창에서 멀티룸으로 다시 이동한다..
            case (UInt16)E_PROTOCOL.S2C_RES_LEAVE_GAMEROOM: //20021:
                {
                    // m_pEnemy is cleared so that later button presses see no enemy before the
                    // scene changes.
                    MultiEnemyList.Pop();
                    m_pEnemy = null;
                    Goto_MultiFind();
                } break;
            case (UInt16)E_PROTOCOL.RES_GAME_END_LEVEL://                    20145
                {
                    // Only packets with answer code 0 are handled. The Uid is compared by its low
                    // 16 bits against m_UID to decide whether the packet is about the player or
                    // the opponent.
                    EVENT_GAME_END_LEVEL recv = new EVENT_GAME_END_LEVEL(ref _ReceivedPacket);
                    if (recv.AnsCode == 0)
                    {
                        if ((ushort)recv.UserLevelInfo.Uid == GlobalMyInfo.m_UID)
                        {
                            if (recv.UserLevelInfo.LevelType != 0) //상대적 랭크 또는 GOD일 경우에만 표시
                            {
                                // The player's labels are rebuilt from GlobalMyInfo, not from the
                                // values in this packet.
                                SetMyLevel_RelativeRank();
                            }
                        }
                        else
                        {
                            // The label is reset to "Lv.N" first and then overwritten for rank
                            // types 1 and 2. Type 1 with rank 3 shows "god.3%", and type 2 with
                            // rank 5 shows "no.5".
                            ShowOtherUserLevel(true);
                            if (recv.UserLevelInfo.LevelType != 0) //상대적 랭크 또는 GOD일 경우에만 표시
                            {
                                if (recv.UserLevelInfo.LevelType == 1) //GOD//상대가 God인경우
                                {
                                    // For a GOD opponent the level label itself is overwritten. A
                                    // ranked opponent's number goes into that same level label,
                                    // not the label SetMyLevel_RelativeRank fills for the player.
                                    mTxtOtherUserLevel.Text = string.Format("god.{0}%",recv.UserLevelInfo.Relative_class_rank);
                                }
                                else if (recv.UserLevelInfo.LevelType == 2) //상대적 랭크//상대가 상대적랭크인경우
                                {
                                    mTxtOtherUserLevel.Text = string.Format("no.{0}", recv.UserLevelInfo.Relative_class_rank);
                                }
                            }
                        }
                    }
                } break;
        }
    }

    public override void Update()
    {
    }
    #endregion
    #region button event
    public void G5_multiClear_ui_bt_room()
    {
        // Shows a fixed placeholder popup text.
        GlobalPopup.Popup(" NOTHING!! ");
    }

    public void G5_multiClear_ui_bt_replay()
    {
        // The coin check applies only to random matches and runs before the revenge limit check.
        // In both failure cases, closing the popup sends the leave request.
        if (GlobalMyInfo.m_IsFightToFriend == false
            && GlobalMyInfo.m_nCoin < DataManager.mFightCoin)
        {
            // 보유코인이 충분치 않으면 경고창 출력
            GlobalPopup.Popup(70000025, ePopupStyle._JustClose,
                CallBack_SendREQ_LEAVE_GAMEROOM);
        }
        else if (m_CanRevenge == false)
        {
            GlobalPopup.Popup(70000152, ePopupStyle._JustClose,
                CallBack_SendREQ_LEAVE_GAMEROOM);
            m_btnRevenge.controlIsEnabled = false;
        }
        else
        {
            // The button is disabled before the scene switch. m_IsRevenge is true only when an
            // enemy exists, and otherwise the revenge count restarts from 0.
            m_btnRevenge.controlIsEnabled = false;

            // 친구가 상대라면 친구와 대결로..
            GlobalMyInfo.m_IsRevenge = false;
            if (null != m_pEnemy)
            {
                GlobalMyInfo.m_IsRevenge = true;
            }
            else
            {
                GlobalMyInfo.m_CountOfRevenge = 0;
            }

            if (true == GlobalMyInfo.m_IsFightToFriend)
            {
                G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_FRIEND);
            }
            else
            {
                G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_RANDOM);
            }
        }
    }
    #endregion
    #region custome function
    /// <summary>
    /// Any existing joypot is released first, and a new one is built only when an enemy exists.
    /// </summary>
    void Refresh_EnemyJoyPot()
    {
        if (mEnemyJoy != null)
        {
            mEnemyJoy.Release();
            mEnemyJoy = null;
        }

        if (m_pEnemy != null)
        {
            mEnemyJoy = new JoyObj_Enemy();
            mEnemyJoy.Initialize(m_pEnemy.User.PotCode, m_pEnemy.User.JoypotCode, m_pEnemy.User.SeedLevel, "G5_multiClear_ui_prefab_joy1");
            mEnemyJoy.Refresh();
        }
    }

    //상대적 레벨 또는 GOD표시
    void SetMyLevel_RelativeRank()
    {
        // Type 0 leaves the normal experience bar alone. Any other type hides the bar and the next
        // icon and shows raw experience. Only types 1 and 2 set the label text, so with experience
        // 4200, type 2 and rank 7 the screen shows "4200" and "no.7".
        if (GlobalMyInfo.m_LevelType != 0) //상대적 랭크 또는 GOD일 경우에만 표시
        {
            m_myGrade.SetActiveRecursively(false);
            mNextLevelIcon.gameObject.SetActiveRecursively(false);
            m_MyGradeTxt.Text = "" + GlobalMyInfo.GetCurExp();
            mTxtRelativeRank.gameObject.SetActiveRecursively(true);
            if (1 == GlobalMyInfo.m_LevelType) //GOD
            {
                mTxtRelativeRank.Text = string.Format("god.{0}%", GlobalMyInfo.m_nRelativeClassRank);
            }
            if (2 == GlobalMyInfo.m_LevelType) //상대적 랭크
            {
                mTxtRelativeRank.Text = string.Format("no.{0}", GlobalMyInfo.m_nRelativeClassRank);
            }
            
        }
    }
    #endregion
}
