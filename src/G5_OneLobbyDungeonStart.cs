/*
 * Runs the dungeon-start lobby screen. Start finds the ranking rows, the player's own rank row,
 * the region radio buttons and the name box by scene object name. It then hands the rows to
 * RankManager, which fills them as answers arrive and reports the row count through
 * SetRankerNumber. The paging, region and friend buttons change RankManager's shared static mode,
 * depth and start position before SendReqRankManager asks again. Update watches
 * RankManager.bWaitAnswer to show a spinner, and it gives up after about five seconds or on a lost
 * connection. Once a princess name exists, the start button opens the item shop or goes straight
 * to PlayNonstop.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class G5_OneLobbyDungeonStart : G5_OneLobbyBase
{
    /// <summary>
    /// Rows per ranking page. It sizes m_RankList and fixes the scene object suffixes 0 to 3. The
    /// next button also compares the received row count against it.
    /// </summary>
    public static int m_nPageSize = 4;
    /// <summary>
    /// Passed by ref to RankManager.SetCurUI, so RankManager writes rank data straight into these
    /// rows.
    /// </summary>
    private RankListData[] m_RankList = new RankListData[m_nPageSize];
    private UIButton m_BtnNext, m_BtnPrev, m_BtnStart;
    /// <summary>
    /// Row count RankManager last reported through SetRankerNumber. The next button only advances
    /// after a full page came back.
    /// </summary>
    private int m_nCurListCount;

    private RankListData m_MyRank;

    /// <summary>
    /// Index i is cast to enumAddressDepth in ControllEnableButton, so button i belongs to depth i.
    /// Buttons at or past RankManager.m_maxDepth are hidden in Start.
    /// </summary>
    private UIRadioBtn[] m_BtnRankLocal = new UIRadioBtn[5]; //대한민국 단위까지 해서 5개 니까
    private UIRadioBtn m_BtnRankFriend;

    private SpriteText m_CurLocalName;

    private GameObject m_OfflineCover;
    private GameObject m_Spin;

    private GameObject m_InputTextBox;

    /// <summary>
    /// Seconds spent waiting on the current rank request. It is reset by SendReqRankManager and
    /// after each timeout in Update.
    /// </summary>
    float rankWaitTime = 0.0f;

    public override void Start()
    {
        // The answer arrives in NetworkUpdate and overwrites GlobalMyInfo.m_MaxMeter.
        RankManager.SendReqDungeonMaxPoint();

        // Row i binds to objects ending in i; for example, row 2 uses
        // G5_dunStart_ui_sta_ran_userPhoto2. A member number of 0 marks an empty row, which
        // G5_dunStart_ui_bt_ran_hsp ignores. Photos stay hidden until filled.
        for (int i = 0; i < m_nPageSize; i++ )
        {
            m_RankList[i] = new RankListData();
            m_RankList[i].m_MemberNo = 0;
            m_RankList[i].m_Photo = GameObject.Find("G5_dunStart_ui_sta_ran_userPhoto" + i).GetComponent<WebImageLoader>();
            m_RankList[i].m_Photo.gameObject.SetActiveRecursively(false);
            m_RankList[i].m_Name = GameObject.Find("G5_dunStart_ui_txt_ran_userName" + i).GetComponent<SpriteText>();
            m_RankList[i].m_Rank = GameObject.Find("G5_dunStart_ui_txt_ran_userRank" + i).GetComponent<SpriteText>();
            m_RankList[i].m_Score = GameObject.Find("G5_dunStart_ui_txt_ran_userScore" + i).GetComponent<SpriteText>();
        }

        m_MyRank = new RankListData();
        m_MyRank.m_MemberNo = 0;
        m_MyRank.m_Photo = GameObject.Find("G5_dunStart_ui_img_photo").GetComponent<WebImageLoader>();
        m_MyRank.m_Name = GameObject.Find("G5_dunStart_ui_txt_username").GetComponent<SpriteText>();
        m_MyRank.m_Rank = GameObject.Find("G5_dunStart_ui_txt_rank").GetComponent<SpriteText>();
        m_MyRank.m_Rank.Text = string.Empty;

        m_MyRank.m_Score = GameObject.Find("G5_dunStart_ui_txt_best").GetComponent<SpriteText>();
        // Shows the best distance known at this moment; the later max-point answer only updates
        // GlobalMyInfo.
        m_MyRank.m_Score.Text = string.Format(StringMgr.GetDesc(70000138), GlobalMyInfo.m_MaxMeter);

        m_BtnNext = GameObject.Find("G5_dunStart_ui_bt_ran_next").GetComponent<UIButton>();
        m_BtnPrev = GameObject.Find("G5_dunStart_ui_bt_ran_prev").GetComponent<UIButton>();
        m_BtnStart = GameObject.Find("G5_dunStart_ui_bt_start").GetComponent<UIButton>();

        // Must run before the loop, which reads m_maxDepth. With m_maxDepth 3, buttons 3 and 4 are
        // hidden.
        RankManager.SetCurMaxDepth();
        for( int i = 0; i < 5; i++)
        {
            m_BtnRankLocal[i] = GameObject.Find("G5_dunStart_ui_bt_rank" + i).GetComponent<UIRadioBtn>();
            m_BtnRankLocal[i].Value = false;

            if (i >= RankManager.m_maxDepth) 
                m_BtnRankLocal[i].gameObject.SetActiveRecursively(false);

        }
        m_BtnRankFriend = GameObject.Find("G5_dunStart_ui_bt_rank5").GetComponent<UIRadioBtn>();

        m_InputTextBox = GameObject.Find("G5_dunStart_ui_img_name");
        // The name box's text field, as the missing prefab held it: it shows what is typed, up to
        // the packet's 32 characters.
        InstantTextField field = GameObject.Find("G5_dunStart_ui_txt_field").GetComponent<InstantTextField>();
        field.transform.parent = m_InputTextBox.transform;
        field.TextControl = field.GetComponent<SpriteText>();
        field.Text = string.Empty;
        // Caps typing at 32 characters. The ok handler then accepts only 1 to 6 characters after
        // filtering.
        field.MaxLengh = 32;
        //닉네임이 입력 되어있다면 입력창 비활성화
        if ( GlobalMyInfo.m_PrincessName == string.Empty
            || GlobalMyInfo.m_PrincessName == " "
            || GlobalMyInfo.m_PrincessName == "  "
            || GlobalMyInfo.m_PrincessName == "   "
            || GlobalMyInfo.m_PrincessName == "    "
            || GlobalMyInfo.m_PrincessName == "     "
            || GlobalMyInfo.m_PrincessName == "      "
            || GlobalMyInfo.m_PrincessName == "       "
            )
        {
            m_BtnStart.gameObject.SetActiveRecursively(false);
        }
        else
        {
            GameObject.Find("G5_dunStart_ui_txt_princessName").GetComponent<SpriteText>().Text =
    string.Format(StringMgr.GetDesc(70000102), GlobalMyInfo.m_PrincessName);

            m_InputTextBox.SetActiveRecursively(false);
        }

        // If the item shop is flagged open when this screen starts, it is reopened at once.
        if (G5_ItemShop.m_Opened)
        {
            OpenItemShop();
        }
        
        m_OfflineCover = GameObject.Find("G5_dunStart_ui_cover");

        // Registers SetRankerNumber as the callback RankManager uses to report how many rows it
        // filled.
        RankManager.SetCurUI(ref m_RankList,m_nPageSize, new RankManager.OnReciveCallBack(SetRankerNumber));//리스트 시작점을 0으로 설정하고 유아이 반영.
        RankManager.SetCurUI_Mine(ref m_MyRank);
        int nCurLocal = GlobalMyInfo.m_LocalInfo;

        // Walks from the deepest level upward, dropping the last two digits of the region code
        // each step. With m_maxDepth 3 and code 112233, label 2 gets 112233, label 1 gets 1122 and
        // label 0 gets 11.
        for (int i = RankManager.m_maxDepth - 1; i >= 0; i-- )
        {
            GameObject tempText = GameObject.Find("G5_dunStart_ui_txt_rank"+i);
            if( tempText != null )
                tempText.GetComponent<SpriteText>().Text = DataManager.GetRegionName(nCurLocal);//코드값을 가지고 지역명을 찾아서 이름을 붙인다.
            nCurLocal /= 100;
        }

        //리그네임 초기화
        m_BtnRankLocal[RankManager.m_maxDepth - 1].Value = true;
        RankManager.m_eDetailDepth = (enumAddressDepth)RankManager.m_maxDepth - 1;
        RankManager.m_eRankMode = enumRankMode.NONE_STOP_RANK;
        RankManager.m_eButtonType = enumRankRange.ME;
        // The start position is cleared before the first request, so paging begins from the start.
        RankManager.ClearStartPos();
        SendReqRankManager();
        ControllEnableButton(true);

        // Offline, the rows are cleared and only the best score is shown, with no rank, while the
        // cover stays visible. Online, the cover is hidden.
        if (!ST<G5_NetMgr>.inst().IsConnectGameServer())
        {
            RankManager.ClearText();
            SetRankMyData(GlobalMyInfo.m_MemberNo, string.Format(StringMgr.GetDesc(70000138), GlobalMyInfo.m_MaxMeter), string.Empty); 
        }
        else
        {
            m_OfflineCover.SetActiveRecursively(false);
        }

        m_CurLocalName = GameObject.Find("G5_dunStart_ui_txt_adress").GetComponent<SpriteText>();
        m_CurLocalName.Text = DataManager.GetRegionName(RankManager.GetCurLocalCode());//코드값을 가지고 지역명을 찾아서 이름을 붙인다.

        Loading_Img.OffAll(34);

        m_Spin = GameObject.Find("com_spin2");

        SetMyPhoto();
        SetMyNickname();
        RankMgr_Friends.Sorting_All(); // 여기서 내 랭크리스트 모두 출력하고 정렬하자.
    
        if (!KeepAliveEventor.IsOn)
        {
            KeepAliver.Kick(eKeepAliveEvent.Kick_Resume);

        }

    }

    /// <summary>
    /// Called by RankManager when rows arrive. RefreshPage then re-enables the buttons if
    /// RankManager is no longer waiting.
    /// </summary>
    public void SetRankerNumber( int num )
    {
        m_nCurListCount = num;
        RefreshPage();
    }
    public override void Update()
    {
        // While ST<Util>.inst().IsLoging is set, releasing the right mouse button reopens the name
        // box even when a name is already stored.
        if (ST<Util>.inst().IsLoging && Input.GetMouseButtonUp(1))
        {
            m_InputTextBox.SetActiveRecursively(true);
        }

        // The spinner is recreated if an earlier refresh destroyed it, and it is placed at the
        // cover's position.
        if (RankManager.bWaitAnswer)
        {
            if( m_Spin == null )
            {
                m_Spin = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "com_spin2");
                m_Spin.transform.localPosition = m_OfflineCover.transform.position;
            }

            // Gives up when disconnected or after more than 5 seconds. The time is added after
            // this check, so the timeout triggers on the first frame after the total passes 5.
            if (!ST<G5_NetMgr>.inst().IsConnectGameServer() || rankWaitTime > 5.0f)
            {
                G5_OneLobby.inst.DestroyObj(m_Spin);
                RankManager.SetDisconnectServer();
                RefreshPage();
                rankWaitTime = 0.0f;
            }

            rankWaitTime += Time.deltaTime;
        }
    }

    public override void Clear()
    {
        // Removes the spinner by name, since m_Spin may already have been destroyed, and drops all
        // of RankManager's rank data.
        G5_OneLobby.inst.DestroyObj_Immediately("com_spin2");
        RankManager.ClearAllData();
        
    }

    /// <summary>
    /// 공주 이름 입력완료 버튼 누를 시..
    /// </summary>
    public void G5_dunStart_ui_bt_ok()
    {
        InstantTextField instant = GameObject.Find("G5_dunStart_ui_txt_field").GetComponent<InstantTextField>();
        string fieldText = instant.Text;

        // Removes every character that is neither a word character nor a backslash, so spaces and
        // punctuation vanish; for example, "A b!" becomes "Ab".
        fieldText = Regex.Replace(fieldText, @"[^\w\\]", string.Empty);

        if (fieldText.Length <= 0)
        {
            instant.Text = string.Empty;
            GlobalPopup.Popup(70000048); // 한글 2~6자.(띄어쓰기 불가) 
            return;
        }
        else if (fieldText.Length >= 7)
        {
            GlobalPopup.Popup(70000129);
            return;
        }

        // Once accepted, the name is stored and displayed, the start button appears, the box
        // closes, and the server is told.
        GlobalMyInfo.m_PrincessName = fieldText; // 입력 상자의 내용을 User모드의 닉네임으로..
        m_BtnStart.gameObject.SetActiveRecursively(true);
        GameObject.Find("G5_dunStart_ui_txt_princessName").GetComponent<SpriteText>().Text =
            string.Format(StringMgr.GetDesc(70000102), GlobalMyInfo.m_PrincessName);
        m_InputTextBox.SetActiveRecursively(false);

        ST<G5_NetMgr>.inst().SendREQ_UPDATE_PRINCESSNAME( GlobalMyInfo.m_PrincessName );

        // On the first entry with no recorded distance, the nonstop story scene plays once; the
        // flag stops it from repeating.
        if (!GlobalMyInfo.m_IsOpenNonstopStory && GlobalMyInfo.m_MaxMeter == 0)
        {
            GlobalMyInfo.m_IsOpenNonstopStory = true;
            Loading_Img.On(new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.STORY_NonStop);
        }
    }

    //스코어를 입력받아서 나의 랭크를 정해놓고..
    private void SetRankMyData(long m_MemberNo, string strScore, string strRank)
    {
        // In this class it is called only from Start while offline, with an empty rank. The null
        // checks skip labels that were not found.
        Debug.Log("SetRankMyData---------- strRank :" + strRank);
        m_MyRank.m_MemberNo = m_MemberNo;

        if (m_MyRank.m_Rank != null)
        {
            m_MyRank.m_Rank.Text = strRank;
        }

        if (m_MyRank.m_Score != null)
        {
            m_MyRank.m_Score.Text = strScore;
        }
    }

    /// <summary>
    /// 자신의 랭킹정보 중에서 사진을 세팅
    /// </summary>
    public void SetMyPhoto()
    {
        if (m_MyRank.m_Photo != null)
        {
            // The photo URL is built by fbUtil from the member number.
            string url = fbUtil.get_PictureUrl(GlobalMyInfo.m_MemberNo);
            m_MyRank.m_Photo.SetImagePath(url);
        }
    }

    /// <summary>
    /// 자신의 랭킹정보 중에서 이름을 세팅
    /// </summary>
    public void SetMyNickname()
    {
        if (m_MyRank.m_Name != null)
        {
            if (GlobalMyInfo.IsDefaultUser())
            {
                // Default users show "-" instead of a nickname.
                m_MyRank.m_Name.Text = "-";
            }
            else
            {
                m_MyRank.m_Name.Text = GlobalMyInfo.m_NickName;
            }
        }
    }
    void RefreshPage()
    {
        // 응답이 없을 시 버튼 비활성화
        bool enable = !RankManager.bWaitAnswer;
        ControllEnableButton(enable);

        if (m_OfflineCover != null)
        {
            if ( enable == true && (RankManager.m_bPRIVILIX_Ranking_Server_Error || !ST<G5_NetMgr>.inst().IsConnectGameServer()))
            {
                m_OfflineCover.SetActiveRecursively(true);
            }
            else
            {
                m_OfflineCover.SetActiveRecursively(false);
            }
        }

        // 응답이 없다면 스핀 이팩트를 제거
        if (enable == true && m_Spin != null)
            G5_OneLobby.inst.DestroyObj(m_Spin);
    }

    public void SendReqRankManager()
    {
        // The timer is reset before sending, so Update's 5-second limit counts from this request.
        // RefreshPage runs after the send, so the buttons lock while the answer is pending.
        rankWaitTime = 0.0f;
        RankManager.SendReqRank();
        RefreshPage();
    }

    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        // RankManager sees every packet first. This class then handles only the max-point answer,
        // applying it when AnsCode is 0.
        RankManager.NetworkUpdate(ref _ReceivedPacket);

        switch (_ReceivedPacket.GetPtcl())
        {
            case Protocol.ANS_DUNGEON_MAX_POINT:
                ANS_DUNGEON_MAX_POINT_INFO cAnswer = new ANS_DUNGEON_MAX_POINT_INFO(ref _ReceivedPacket);
                if (cAnswer.AnsCode == 0)
                {
                    GlobalMyInfo.m_MaxMeter = cAnswer.Dg_Win_lose;
                }
                break;
        }//end switch
    }

    /// <summary>
    /// 이전 버튼 터치시
    /// </summary>
    public void G5_dunStart_ui_bt_ran_prev()
    {
        if (RankManager.bWaitAnswer) //응답이 없는 대기상황에선 버튼을 막으면서 함수 날아올시 대비.
            return;

        // Paging back stops at start position 1. In friend mode a new request is sent here; for
        // other modes, MovePage alone handles the move.
        if (RankManager.GetCurStart() <= 1) // 이전으로 갈 수 있는 한도치 를 벗어날려고 하는 경우..넘겨주지 않는다.
            return;

        if( RankManager.m_eButtonType == enumRankRange.FRIEND )
        {
            if (RankManager.MoveFriendPage(false) == false)
                return;

            SendReqRankManager();
        }
        else
        {
            if (RankManager.MovePage(false) == false)
                return;
        }
    }

    /// <summary>
    /// 다음 버튼 터치시
    /// </summary>
    public void G5_dunStart_ui_bt_ran_next()
    {
        if (RankManager.bWaitAnswer) //응답이 없는 대기상황에선 버튼을 막으면서 함수 날아올시 대비.
            return;

        // A short page means there is nothing further. For example, if 3 rows came back, next does
        // nothing.
        if (m_nCurListCount < m_nPageSize) // 다음으로 갈 수 있을 만큼 리스트의 갯수가 부족한 경우 넘기지 않는다.
            return;

        if (RankManager.m_eButtonType == enumRankRange.FRIEND)
        {
            if (RankManager.MoveFriendPage(true) == false)
                return;

            SendReqRankManager();
        }
        else
        {
            if (RankManager.MovePage(true) == false)
                return;
        }
    }

    /// <summary>
    /// 린넨 / 된장남 버튼 비활성화, 활성화
    /// </summary>
    /// <param name="_Enable"></param>
    public void ControllEnableButton(bool _Enable)
    {
        //랭킹 종류 그룹 - 현재 활성화되있는 것은 비활성화 해서 돌릴 수 있게 수정 2012.06.14.
        if( RankManager.m_eButtonType != enumRankRange.FRIEND )
        {
            // Every button except the current selection is unchecked. All of them are enabled when
            // _Enable is true and disabled when it is false. The selected one keeps its checked
            // state.
            m_BtnRankFriend.controlIsEnabled = true;
            m_BtnRankFriend.Value = false;

            if (_Enable == false)
                m_BtnRankFriend.controlIsEnabled = _Enable;
        }

        for( int i = 0; i < 5; i++)
        {
            if( RankManager.m_eDetailDepth != (enumAddressDepth)i )
            {
                m_BtnRankLocal[i].controlIsEnabled = true;
                m_BtnRankLocal[i].Value = false;

                if (_Enable == false)
                    m_BtnRankLocal[i].controlIsEnabled = _Enable && i < RankManager.m_maxDepth;
            }
        }
    }

    /// <summary>
    /// 본식지 스타트 버튼 누를 시
    /// </summary>
    public void G5_dunStart_ui_bt_start() 
    {
        // Shows loading image 14, then calls OpenItemShop once loading finishes.
        Loading_Img.On((byte)14, new CallBackAfterLoading2(OpenItemShop), Loading_Img.eImgType.Ball, 0.5f, false);
    }

    void OpenItemShop()
    {
        // The shop is offered only online and at or above the equip level limit. If m_Opened is
        // still false afterwards, equipment is cleared and the game starts directly. Otherwise
        // After_Close starts the game once the shop closes.
        if (ST<G5_NetMgr>.inst().IsConnectGameServer() && GlobalMyInfo.nLevel >= ST<G5_Global>.inst().m_LimitLevelForEquip)
        {
            G5_ItemShop.Init("UIpanalmgr", new CallBack_After_AnsUseItem(After_Close), 44.0f, false);
        }


        if (!G5_ItemShop.m_Opened)
        {
            GlobalMyInfo.Clear_EquipItem(true);
            G5_OneLobby.inst.PlayNonstop();
        }



    }

    public void After_Close()
    {
        // Sends the item-use request and applies the chosen equipment before the nonstop game
        // begins.
        ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();
        GlobalMyInfo.ApplyEquipItem();
        G5_OneLobby.inst.PlayNonstop();
    }

    /// <summary>
    /// 린넨의 융단, 된장남의 구애등의 버튼을 누를 시 지역별로 랭킹을 불러온다.
    /// </summary>
    public void G5_dunStart_ui_bt_rank(enumAddressDepth _eDetailDepth)
    {
        // Otherwise, the start position is reset and the chosen depth is set in own-range mode.
        // The region label then shows the new code's name before the request is sent.
        if (RankManager.m_eDetailDepth == _eDetailDepth && RankManager.m_eButtonType == enumRankRange.ME)
            return; // 버튼을 누르고 비활성화 된게 느껴지지 않으면 또누르시는 경우 처리

        RankManager.ClearStartPos();
        RankManager.m_eDetailDepth = _eDetailDepth;
        RankManager.m_eButtonType = enumRankRange.ME;

        m_CurLocalName.Text = DataManager.GetRegionName(RankManager.GetCurLocalCode());

        SendReqRankManager();
    }



    public void G5_dunStart_ui_bt_rank5()
    {
        // The friend ranking uses MAX_DEPTH with FRIEND mode, and the region label shows name
        // string 70000052 instead of a region.
        if (RankManager.m_eDetailDepth == enumAddressDepth.MAX_DEPTH && RankManager.m_eButtonType == enumRankRange.FRIEND)
            return; // 버튼을 누르고 비활성화 된게 느껴지지 않으면 또누르시는 경우 처리

        RankManager.ClearStartPos();
        RankManager.m_eDetailDepth = enumAddressDepth.MAX_DEPTH;
        RankManager.m_eButtonType = enumRankRange.FRIEND;

        m_CurLocalName.Text = StringMgr.GetName(70000052);

        SendReqRankManager();
    }

    public void G5_dunStart_ui_bt_ran_hsp(int _Index)
    {
        // Ignores indexes outside 0 to 3 and rows whose m_MemberNo is still 0.
        if (_Index < 0 || _Index >= m_nPageSize) return;


        if (m_RankList[_Index].m_MemberNo == 0) return;


    }
}
