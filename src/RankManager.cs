/*
 * Keeps all ranking-screen state in static fields and fills a registered page of UI rows from it.
 * A server answer reaches NetworkUpdate, SetData copies it into m_RankList, SetListData slices up
 * to five entries into m_RankData, and Refresh_WaitroomUI writes those into the rows given to
 * SetCurUI. Friend rankings skip that list: Refresh_FriendUI reads the sorted lists of
 * RankMgr_Friends directly. Both paths share the page position m_nCurStart, which MovePage or
 * MoveFriendPage moves. SetCurUI_Mine and SetCurUI must run before a refresh, because the friend
 * refresh indexes the rows and calls m_Callback directly.
 */
using UnityEngine;

public static class RankManager    // New Ranking System
{
    public const float MaxWateTime = 10.0f;
    /// <summary>
    /// Chooses the request that SendReqRank makes and, together with m_eDetailDepth, the string
    /// format that GetScoreString and GetRankString use.
    /// </summary>
    public static enumRankRange m_eButtonType;
    public static enumRankMode m_eRankMode;
    public static enumAddressDepth m_eDetailDepth;
    /// <summary>
    /// Read only through GetStartRank, and set to 1 by ClearStartPos.
    /// </summary>
    public static int m_nStartRank;
    public static RankData[] m_RankData;
    public static RankData m_MyRank;
    /// <summary>
    /// Number of filled slots in m_LocalCode_Depth, computed by SetCurMaxDepth.
    /// </summary>
    public static int m_maxDepth = 0;
    /// <summary>
    /// Set when SendReqRank asks for data; cleared by either refresh or by SetDisconnectServer.
    /// </summary>
    public static bool bWaitAnswer = false;
    public static RankListData m_UI_Mine;
    /// <summary>
    /// Rows registered by SetCurUI. While this is null, OnReciveAllName, ClearText and
    /// CallBack_SetNameUI do nothing.
    /// </summary>
    public static RankListData[] m_CurPageUI;
    public static int m_CurPageSize = 0;                                      // m_CurPageUI 또는 FriendsManager.MaxUICount
    public static OnReciveCallBack m_Callback;
    private static int[] m_LocalCode_Depth = new int[5];    // 서버에 데이터 요청을 하기전에 Refresh시켜줌

    public static bool m_bPRIVILIX_Ranking_Server_Error = false;
    /// <summary>
    /// Limits SendSyncDungeonPoint to one send per SetCurUI.
    /// </summary>
    public static bool m_bSendSync = false;
    public static float watingTime = 0.0f;
    /// <summary>
    /// Fixed at 101 entries, of which m_nRankUserCount were received; MovePage stops paging right
    /// once the next start would reach that count.
    /// </summary>
    static public RankData[] m_RankList = new RankData[101];
    /// <summary>
    /// Number of valid entries at the front of m_RankList. It is zero after an answer with no
    /// entries.
    /// </summary>
    public static int m_nRankUserCount = 0;
    /// <summary>
    /// Index of the first row on the current page. It is 0-based into m_RankList for server lists,
    /// and it starts at 1 for friend pages after ClearStartPos.
    /// </summary>
    static int m_nCurStart = 0;

    // 초기화
    static RankManager()
    {
        // Every slot is allocated up front, so paging and refreshing can write fields into entries
        // directly. m_RankData holds one five-row page.
        m_RankData = new RankData[5];
        m_MyRank = new RankData();

        m_eButtonType = enumRankRange.ME;
        m_eRankMode = enumRankMode.NONE_STOP_RANK;
        m_eDetailDepth = enumAddressDepth.MAX_DEPTH;

        for (int _Loop = 0; _Loop < 5; ++_Loop)
        {
            m_RankData[_Loop] = new RankData();
        }

        for (int i = 0; i < 101; ++i)
        {
            m_RankList[i] = new RankData();
        }
    }

    // 삭제 (게임종료 시 호출해야함)
    static void Destroy()
    {
        // Drops the page arrays and the depth codes. Methods that index them afterwards would
        // throw, so this only suits shutdown.
        m_RankData = null;
        m_MyRank = null;
        m_CurPageUI = null;
        m_LocalCode_Depth = null;
    }

    // 앱이 실행되면서 꾸준히 체크해줌
    public static void Update()
    {
    }

    // RankData만 초기화 시켜준다.
    public static void ClearRankData()
    {
        // Resets the five page entries in place and keeps the objects created by the static
        // constructor.
        for (int _Loop = 0; _Loop < 5; ++_Loop)
        {
            m_RankData[_Loop].Clear();
        }
    }

    /// <summary>
    /// Also detaches the rows and the callback, so OnReciveAllName does nothing until SetCurUI runs
    /// again.
    /// </summary>
    public static void ClearAllData()
    {
        ClearRankData();
        m_Callback = null;
        m_CurPageUI = null;
    }

    // RANK용 스트링을 SCORE용으로 사용
    public static string GetScoreString(int _Score)
    {
        // StringID를 구분한다.
        int _ID = 0;

        // Friend lists and narrower depths format _Score with a template chosen by mode. The
        // full-depth list uses template 70000136, and a _Score of -1 there returns the fixed
        // string 70000140 instead.
        if (m_eButtonType == enumRankRange.FRIEND || m_eDetailDepth != enumAddressDepth.MAX_DEPTH)
        {
            if (m_eRankMode == enumRankMode.MULTI_RANK)
            {
                _ID = 70000137;     // n연승
            }
            else
            {
                _ID = 70000138;     //~미터
            }
        }
        else
        {
            if (_Score == -1)
            {
                return StringMgr.GetName(70000140);  // -랭크밖-
            }

            _ID = 70000136;         // No. r위
        }

        return string.Format(StringMgr.GetName(_ID), _Score);
    }

    // RANK용 스트링을 RANK용으로 사용
    public static string GetRankString(int _Rank)
    {
        // Uses the same condition as GetScoreString: only in those views is the rank a plain
        // number, and the full-depth view gets an empty string.
        if (m_eButtonType == enumRankRange.FRIEND || m_eDetailDepth != enumAddressDepth.MAX_DEPTH)
        {
            // SCORE로 사용하지 않기 때문에 숫자만 출력해준다.
            return _Rank.ToString();
        }

        return string.Empty;
    }

    public static string GetPhotoPath(long _MemberNo)
    {
        string _strPath = string.Empty;
        _strPath = fbUtil.get_PictureUrl(_MemberNo);
        return _strPath;
    }

    public static byte GetStartRank()
    {
        // The byte cast keeps only the low 8 bits, so values above 255 wrap around.
        return (byte)m_nStartRank;  // 지역별 Rank
    }

    public static int GetCurStart()
    {
        return m_nCurStart;
    }

    public static void ClearStartPos()  // END_GAME_DATA 응답이 왔을때 호출
    {
        // Both positions restart at 1, the start that friend paging expects. SetData later sets
        // m_nCurStart to 0 for server lists.
        m_nStartRank = 1;
        m_nCurStart = 1;
    }

    // Page Manager (내 랭킹, 대륙 랭킹, 국가 랭킹 1도 랭킹 2도 랭킹 3시 랭킹)
    public static bool MovePage(bool _Right)
    {
        // Example: with 12 entries and a page size of 5, starts go 0, 5, 10. From 10, 10+5>=12, so
        // moving right returns false. Moving left clamps at 0 and always returns true.
        if(_Right)
        {
            // 다음 페이지로 넘어가는데 다음 페이지가 비어있으면
            if (m_nCurStart + m_CurPageSize >= m_nRankUserCount)
            {
                return false;
            }
            m_nCurStart += m_CurPageSize;
        }
        else
        {
            m_nCurStart -= m_CurPageSize;
            if(m_nCurStart < 0)
            {
                m_nCurStart = 0;
            }
        }

        // Copies the new page into m_RankData and redraws it if a UI is registered.
        SetListData(m_nCurStart);

        return true;
    }

    // Friends Manager Version.
    public static bool MoveFriendPage(bool _Right)
    {
        // Example: with 12 friends and a page size of 5, starts go 1, 6, 11. From 11, 10+5>=12
        // refuses the move.
        if (_Right)
        {
            // Same paging rule as MovePage, but bounded by the friend count, and the friend pages
            // start at 1 (ClearStartPos); no list refresh happens here.
            if (m_nCurStart - 1 + m_CurPageSize >= Friends.GetCount())
            {
                return false;
            }
            m_nCurStart += m_CurPageSize;
        }
        else
        {
            m_nCurStart -= m_CurPageSize;
            if (m_nCurStart < 0)
            {
                m_nCurStart = 0;
            }
        }

        return true;
    }

    public static int GetCurLocalCode()
    {
        // Depths outside the five slots fall back to the player's full code. Any other depth gets
        // the code that SetLocalCode_Depth truncated to that depth.
        if ((int)m_eDetailDepth < 0 || (int)m_eDetailDepth >= 5)
            return GlobalMyInfo.m_LocalInfo;

        return m_LocalCode_Depth[(int)m_eDetailDepth];
    }

    public static int GetLocalCode(enumAddressDepth _Depth)
    {
        // Same lookup as GetCurLocalCode, but for a depth the caller passes.
        if((int)_Depth < 0 || (int)_Depth >= 5)
            return GlobalMyInfo.m_LocalInfo;

        return m_LocalCode_Depth[(int)_Depth];
    }

    // m_LocalInfo을 참조해 최대 Depth를 셋팅한다.
    public static void SetCurMaxDepth()
    {
        // 만일 지역코드가 Zero이면
        if (!DataManager.HasRegionData(GlobalMyInfo.m_LocalInfo))
        {
            // A code without region data is replaced by 1 and reported to the server before depths
            // are derived. log100 of 1 is 0, so that gives one depth.
            GlobalMyInfo.m_LocalInfo = 1;
            ST<G5_NetMgr>.inst().SendREQ_SET_LOCAL_UPDATE(GlobalMyInfo.m_LocalInfo);
        }

        // Each depth uses two decimal digits. Example: 1234 gives log100 about 1.55, the cast
        // drops the fraction to 1, plus 1 gives 2 depths.
        m_maxDepth = (int)System.Math.Log((double)GlobalMyInfo.m_LocalInfo, 100.0) + 1;
        // Must come after m_maxDepth is set, since the slot fill reads it.
        SetLocalCode_Depth();
    }

    // 궁극의 지역코드까지의 각각의 어드레스를 갖고있는 어레이를 Refresh시켜준다.
    static void SetLocalCode_Depth()
    {
        int _CurLocalCode = GlobalMyInfo.m_LocalInfo;
        // Fills from the deepest slot upward, dropping two digits per step. Example: 1234 with 2
        // depths gives [12, 1234, 0...].
        for (int _Loop = 4; _Loop >= 0; --_Loop)
        {
            if (_Loop >= m_maxDepth)
            {
                // Deeper slots are zeroed so codes left from an earlier, longer code do not
                // remain.
                m_LocalCode_Depth[_Loop] = 0;
                continue;
            }

            m_LocalCode_Depth[_Loop] = _CurLocalCode;
            _CurLocalCode = _CurLocalCode / 100;
        }
    }

    public static void SetData(ref ANS_RANK_MY_LIST list)
    {
        int _Loop = 0;
        // If the player is in the top list, the mine row shows the player's 1-based position in
        // it. If the member number is not found, the row keeps the out-of-ranking text that
        // NetworkUpdate set just before. Otherwise nMyRank is shown plus one.
        if(list.bIamTop == 1)
        {
            for (_Loop = 0; _Loop < (int)list.btTopCount; ++_Loop)
            {
                stUserRankInfo _TopInfo = list.Top_List_Data[_Loop];
                if (_TopInfo.MemberNo == GlobalMyInfo.m_MemberNo)
                {
                    Refresh_MyUI(_Loop + 1);
                    break;
                }
            }
        }
        else
        {
            Refresh_MyUI(list.nMyRank + 1);
        }


        // btTopCount must stay within the 101 slots of m_RankList. Each entry also gets its photo
        // URL here.
        for (_Loop = 0; _Loop < (int)list.btTopCount; ++_Loop)
        {
            m_RankList[_Loop].m_MemberNo    = list.Top_List_Data[_Loop].MemberNo;
            m_RankList[_Loop].m_nRank       = list.Top_List_Data[_Loop].rank;
            m_RankList[_Loop].m_nScore      = list.Top_List_Data[_Loop].Score;
            m_RankList[_Loop].m_strImagePath = GetPhotoPath(list.Top_List_Data[_Loop].MemberNo);
        }
        // After the loop _Loop equals btTopCount, which becomes the count that paging checks
        // against.
        m_nRankUserCount = _Loop;

        // A new list always opens on its first page.
        m_nCurStart = 0;
        SetListData(m_nCurStart);
    }

    public static void SetListData( int _Start)
    {
        // _My_Mark is the exclusive end of the page and spans five entries, the size of
        // m_RankData, not m_CurPageSize. Example: start 10 with 12 entries gives 15, clamped to
        // 12. Entries 10 and 11 fill slots 0 and 1, and slots 2 to 4 are cleared.
        int _My_Mark = _Start + 5;

        // A start at or past the count leaves both m_RankData and the UI unchanged.
        if (_Start >= m_nRankUserCount)
        {
            return;
        }
        
        if(_My_Mark > m_nRankUserCount)
        {
            _My_Mark = m_nRankUserCount;
        }

        int _MyIndex = 0;
        for (int _Loop = _Start; _Loop < _My_Mark; ++_Loop)
        {
            m_RankData[_MyIndex].m_MemberNo = m_RankList[_Loop].m_MemberNo;
            m_RankData[_MyIndex].m_nRank = m_RankList[_Loop].m_nRank;
            m_RankData[_MyIndex].m_nScore = m_RankList[_Loop].m_nScore;
            m_RankData[_MyIndex].m_strImagePath = m_RankList[_Loop].m_strImagePath;
            ++_MyIndex;
        }

        for (; _MyIndex < 5; ++_MyIndex)
        {
            m_RankData[_MyIndex].Clear();
        }

        // Redraws only when rows and a callback are registered.
        OnReciveAllName();
    }

    /// <summary>
    /// fbUtil.req_UserInfo calls this with a looked-up name. The row is matched by member number,
    /// so a name that arrives after the page changed finds no row and is dropped.
    /// </summary>
    public static void CallBack_SetNameUI(long _MemberNo, string _name)
    {
        if (m_CurPageUI == null)
        {
            return;
        }
        ST<Util>.inst().Log("SetNameUI MemberNo : " + _MemberNo + "," + "name : " + _name);
        for (int _Loop = 0; _Loop < m_CurPageSize; ++_Loop)
        {
            if (m_CurPageUI[_Loop].m_MemberNo == _MemberNo)
            {
                m_CurPageUI[_Loop].m_Name.Text = _name;
                ST<Util>.inst().Log("SetNameUI Checkit!!!");
                break;
            }
        }
    }

    // 내 랭킹 -  GAME_DATA 응답이 오면 호출
    public static void Refresh_WaitroomUI()   // 대륙, 국가, 내 순위, 친구 대기실 UI 갱신
    {
        // Rank text is the page start plus the row's 1-based position, not the stored m_nRank.
        // Example: start 5, row index 2 shows 8.
        int _Loop = 0;
        int _Count = 0;     // the rows up to the last one filled, reported to m_Callback

        // 랭킹이 없을땐
        for (; _Loop < m_CurPageSize; ++_Loop)
        {
            // Data가 하나 없는데..
            if (m_RankData[_Loop].m_nRank == -1 || m_RankData[_Loop].m_MemberNo <= 0)
            {
                // A member number of -1 keeps late name callbacks from matching an empty row.
                m_CurPageUI[_Loop].m_MemberNo = -1;
                m_CurPageUI[_Loop].ClearUIText();
                m_CurPageUI[_Loop].m_Photo.gameObject.SetActiveRecursively(false);
            }
            else
            {
                // Set before the widget check, so a row with missing widgets still counts toward
                // the reported number.
                _Count = _Loop + 1;
                if (m_CurPageUI[_Loop].m_Name == null || m_CurPageUI[_Loop].m_Rank == null
                    || m_CurPageUI[_Loop].m_Photo == null)
                {
                    continue;
                }

                m_CurPageUI[_Loop].m_MemberNo = m_RankData[_Loop].m_MemberNo;

                // ### Photo
                m_CurPageUI[_Loop].m_Photo.gameObject.SetActiveRecursively(true);
                m_CurPageUI[_Loop].m_Photo.SetImagePath(m_RankData[_Loop].m_strImagePath);
                // The name arrives later through CallBack_SetNameUI.
                fbUtil.req_UserInfo(m_RankData[_Loop].m_MemberNo, new Fb_CallBackFunc(RankManager.CallBack_SetNameUI));

                // ### Score
                m_CurPageUI[_Loop].m_Score.Text = GetScoreString(m_RankData[_Loop].m_nScore);

                // ### Rank
                m_CurPageUI[_Loop].m_Rank.Text = (m_nCurStart + _Loop + 1).ToString();
            }
        }

        // 내 랭킹 처리
        bWaitAnswer = false;

        // 위까지 정보를 싹다 못읽어 들였으면 여기서
        m_Callback(_Count);
    }


    // Rank_FriendsUI Refresh
    // 1,2,3.?? 부분까지 신경써준다.
    public static void Refresh_FriendUI()
    {
        // Refresh My Rank.
        if (m_eRankMode == enumRankMode.NONE_STOP_RANK)
        {
            // A player who is not found gives -1, which becomes 0 here. Refresh_MyUI replaces it
            // only when the player's best value is zero, and that is also the only case in which
            // Sorting_All leaves the player out.
            int _Rank = RankMgr_Friends.GetMyRank_byMaxMeter();
            Refresh_MyUI(_Rank + 1);
        }
        else if (m_eRankMode == enumRankMode.MULTI_RANK)
        {
            int _Rank = RankMgr_Friends.GetMyRank_byStraightWin();
            Refresh_MyUI(_Rank + 1);
        }

        int _MyIndex = 0;
        int _Count = 0;     // the rows up to the last one filled, reported to m_Callback

        for (; _MyIndex < m_CurPageSize; ++_MyIndex)
        {
            // Stays null in any mode other than the two below, so every row is cleared.
            RankMgr_Friends.User _NewUser = null;

            // Move가 Zero에서 One을 빼줬음. 다른대에도 그럴수 있으므로.
            int _Rank = m_nCurStart - 1 + _MyIndex;

            // Example: page start 6 and row index 2 give list index 7, which is shown as rank 8.
            if (m_eRankMode == enumRankMode.NONE_STOP_RANK)
            {
                _NewUser = RankMgr_Friends.GetRank_byMaxMeter(_Rank);
            }
            else if (m_eRankMode == enumRankMode.MULTI_RANK)
            {
                _NewUser = RankMgr_Friends.GetRank_byStraightWin(_Rank);
            }

            // 팀원이 없으면
            if (_NewUser == null || _NewUser.mMemberNo <= 0)
            {
                m_CurPageUI[_MyIndex].ClearUIText();
                m_CurPageUI[_MyIndex].m_Photo.gameObject.SetActiveRecursively(false);
            }       // E n d N o   F r i e n d
            // 팀원이 있으면
            else
            {
                // Counted before the widget check, as in Refresh_WaitroomUI.
                _Count = _MyIndex + 1;
                if (m_CurPageUI[_MyIndex].m_Name == null || m_CurPageUI[_MyIndex].m_Rank == null
                    || m_CurPageUI[_MyIndex].m_Photo == null)
                {
                    continue;
                }

                // Unlike the server path, names are set right away from local data, so no name
                // callback is involved.
                m_CurPageUI[_MyIndex].m_MemberNo = _NewUser.mMemberNo;

                // ### Photo
                m_CurPageUI[_MyIndex].m_Photo.gameObject.SetActiveRecursively(true);
                string _Url = fbUtil.get_PictureUrl(_NewUser.mMemberNo);
                m_CurPageUI[_MyIndex].m_Photo.SetImagePath(_Url);

                // ### Name
                if (_NewUser.mMemberNo == GlobalMyInfo.m_MemberNo)   // My Name.
                {
                    m_CurPageUI[_MyIndex].m_Name.Text = GlobalMyInfo.m_NickName;
                }
                else        // OtherFriend
                {
                    // A member that is not in Friends keeps the row's previous name text.
                    FriendInfo _friendInfo = Friends.FindFriendFromMemberNo(_NewUser.mMemberNo);
                    if (_friendInfo != null)
                    {
                        m_CurPageUI[_MyIndex].m_Name.Text = _friendInfo.Name;
                    }
                }


                // ### Score
                m_CurPageUI[_MyIndex].m_Score.Text = GetScoreString(_NewUser.Value);

                // ### Rank
                m_CurPageUI[_MyIndex].m_Rank.Text = (_Rank + 1).ToString();
            }
        }

        // The friend page is built from local lists, so the wait ends here without any server
        // answer.
        bWaitAnswer = false;
        m_Callback(_Count);
    }


    public static void SetNormalMyRank(ref SpriteText _MyRank)
    {
        if (_MyRank == null)
            return;

        // The mode picks one of two description templates, filled with the stored score of
        // m_MyRank.
        int _ID = (m_eRankMode == enumRankMode.MULTI_RANK) ? 70000158 : 70000159;
        _MyRank.Text = string.Format(StringMgr.GetDesc(_ID), m_MyRank.m_nScore.ToString());
    }

    public static void OnReciveAllName()
    {
        // This is the gate for Refresh_WaitroomUI, which needs both rows and a callback. Before
        // SetCurUI or after ClearAllData it does nothing.
        if (m_CurPageUI == null || m_Callback == null)
        {
            return;
        }
        Refresh_WaitroomUI();
    }

    // Your Rank
    public static void Refresh_MyUI(int _Rank)
    {
        if (m_UI_Mine.m_Rank == null)
            return;

        // 승승파인 경우
        if (m_eRankMode == enumRankMode.MULTI_RANK)
        {
            // A best value of zero forces the out-of-ranking text whatever rank was passed. Other
            // modes keep the passed rank.
            if (GlobalMyInfo.m_Straight_Win_Count_Max == 0)
                _Rank = -1;
        }
        // 논스탑인 경우 
        else if (m_eRankMode == enumRankMode.NONE_STOP_RANK)
        {
            if (GlobalMyInfo.m_MaxMeter == 0)
                _Rank = -1;
        }

        // 10000등 이하일때
        if (_Rank == -1)
            m_UI_Mine.m_Rank.Text = StringMgr.GetName(70000140);    // -랭크밖-
        else
            m_UI_Mine.m_Rank.Text = string.Format(StringMgr.GetDesc(70000136), _Rank);
    }

    public static void SetCurUI_Mine(ref RankListData _UI)
    {
        m_UI_Mine = _UI;
    }

    // SetCurUI 하기 전에 꼭 SetCurUI_Mine를 한번 호출해줄것!
    // 두개 다 하지 않으면 나의 렝킹 이름이 뜨질 않음.
    public static void SetCurUI(ref RankListData[] _List, int _Count, OnReciveCallBack _Function)
    {
        m_CurPageUI = _List;
        // The count must not exceed _List.Length or the five slots of m_RankData, since every
        // refresh loop indexes up to it.
        m_CurPageSize = _Count;         // 5 or 4
        m_Callback = _Function;
        // Each newly registered screen allows one more SendSyncDungeonPoint.
        m_bSendSync = false;
    }

    public static void SetCurPageSize(int Count)
    {
        // Changes the size without re-registering rows, so it must stay within the registered row
        // count.
        m_CurPageSize = Count;
    }

    // Clear All Text
    public static void ClearText()
    {
        if (m_CurPageUI == null)
        {
            return;
        }

        for (int _Loop = 0; _Loop < m_CurPageSize; ++_Loop)
        {
            // A member number of 0 keeps pending name callbacks for earlier members from matching
            // these rows.
            m_CurPageUI[_Loop].m_MemberNo = 0;
            if (m_CurPageUI[_Loop].m_Name != null)
            {
                m_CurPageUI[_Loop].m_Name.Text = string.Empty;
            }
            if (m_CurPageUI[_Loop].m_Rank != null)
            {
                m_CurPageUI[_Loop].m_Rank.Text = string.Empty;
            }
            if (m_CurPageUI[_Loop].m_Score != null)
            {
                m_CurPageUI[_Loop].m_Score.Text = string.Empty;
            }
            if (m_CurPageUI[_Loop].m_Photo != null)
            {
                m_CurPageUI[_Loop].m_Photo.SetImagePath(string.Empty);
                m_CurPageUI[_Loop].m_Photo.gameObject.SetActiveRecursively(false);
            }
        }
    }

    // 가짜 데이터
    public static void MakeLocalRankData()
    {
        // Only clears the page; no entries are generated.
        ClearRankData();
    }

    /// <summary>
    /// Receives the number of rows up to the last filled one after each refresh.
    /// </summary>
    public delegate void OnReciveCallBack(int num);

    public static void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        ushort ptcl = _ReceivedPacket.GetPtcl();
        // Only ANS_RANK_MY_LIST is handled; other protocols fall through and are ignored.
        switch(ptcl)
        {
            // ### 랭킹 리스트 응답
            case (ushort)PROTOCOL.ANS_RANK_MY_LIST:
                {
                    ANS_RANK_MY_LIST _ANS = new ANS_RANK_MY_LIST(ref _ReceivedPacket);
                    // The page is cleared and redrawn empty, with out-of-ranking mine text, before
                    // SetData runs. An answer with no entries therefore still leaves a cleared
                    // screen.
                    ClearRankData();
                    Refresh_MyUI(-1);
                    OnReciveAllName();       // User_List를 NullUser를 이용해 초기화 시킴.
                    Debug.Log("TopCount ::: " + _ANS.btTopCount);
                    if (_ANS.btTopCount == 0)
                    {
                        // With a count of zero, moving right is refused and SetListData returns
                        // early, so older entries in m_RankList are never read.
                        m_nRankUserCount = 0;
                        break;
                    }

                    // To List
                    SetData(ref _ANS);
                }
                break;
        }
    }

    public static void SendReqDungeonMaxPoint()
    {
        // Sends nothing while the game server is not connected.
        if( false == ST<G5_NetMgr>.inst().IsConnectGameServer() )
            return ;
        
        REQ_DUNGEON_MAX_POINT_INFO req_dmpi = new REQ_DUNGEON_MAX_POINT_INFO();
        req_dmpi.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

    public static void SendSyncDungeonPoint()
    {
        // The flag is set only after the connection check passes, so an attempt made while
        // disconnected can be tried again.
        if( m_bSendSync )
            return ;
        
        if( false == ST<G5_NetMgr>.inst().IsConnectGameServer() )
            return ;
        
        m_bSendSync = true;
        REQ_SYNC_DUNGEON_MAX_POINT req_sdmp = new REQ_SYNC_DUNGEON_MAX_POINT();
        req_sdmp.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

    public static void SendReqRank()
    {
        if (false == ST<G5_NetMgr>.inst().IsConnectGameServer())
            return ;        // 연결된 서버가 없으면 리턴.

        // 네트워크 서버가 연결되어 있으면
        m_bPRIVILIX_Ranking_Server_Error = false;
        bWaitAnswer = true;
        ClearText();
        switch (m_eButtonType)
        {
            case enumRankRange.ME:
                {
                    // The full depth asks for the player's own info, and any narrower depth asks
                    // for the list at that depth.
                    if (m_eDetailDepth == enumAddressDepth.MAX_DEPTH)
                        ST<G5_NetMgr>.inst().SendREQ_RANK_MY_INFO((byte)m_eRankMode);
                    else
                        ST<G5_NetMgr>.inst().SendREQ_RANK_MY_LIST((byte)m_eDetailDepth, (byte)m_eRankMode);
                }
                break;
            case enumRankRange.FRIEND:
                // Friends are answered at once from RankMgr_Friends, and no request is sent.
                Refresh_FriendUI();
                break;
            // LOCAL and any other range send nothing, and bWaitAnswer stays true.
            case enumRankRange.LOCAL:
                break;
            default:
                {
                    // MYRANKINFO 팝업일때
                }
                break;
        }
    }

    public static void SetDisconnectServer()
    {
        // Marks the error, ends the wait and redraws the page empty if a UI is registered.
        m_bPRIVILIX_Ranking_Server_Error = true;
        bWaitAnswer = false;
        ClearRankData();
        OnReciveAllName();
    }
}
