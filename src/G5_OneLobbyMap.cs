/*
 * Drives the adventure map-selection screen for the current stage. Start loads the stage's
 * scrolling map prefab, fetches the stage's maps and the cleared map codes, and caches each map's
 * button, image and label objects. It then enables the open maps and attaches a lock key, a grade
 * bar or an S-grade badge. SetCurStage, called from Start before that pass, resets every map and
 * can move the current map code into this stage. Update centres the list once on the current map,
 * and picking a map leads through the loading image to the item shop or straight to the adventure.
 */
using System.Collections.Generic;

public class G5_OneLobbyMap : G5_OneLobbyBase
{
    //////////////////////////////////////////////////////////////////////////
    // 맵의 오픈/비오픈 정보
    List<uint> m_lstOpenMap;
    List<MyMap> m_lstAllMap;
    //////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////
    // ScrollList에 의한 자동적인 Scroll 현황

    UIScrollList m_scrollList;
    /// <summary>
    /// Last scroll position seen by UpdateScroll; it is compared each frame with the list's own
    /// position so that nothing is redone while the list stays still.
    /// </summary>
    int m_nCurScoll;
    MyStage m_MyStage;

    public G5_OneLobbyMap()
    {
    }
    /*************************************************************
     *              맵 선택 Scroll 동작하는 것 세팅 부분
     * ***********************************************************/
    /// <summary>
    /// 스타트부분
    /// </summary>
    public override void Start()
    {
        m_nCurScoll = -1;

        // Prefab names carry the stage as two digits, so stage 3 gives Map_Ad_03, and the scroll
        // component is then found under that name plus _listScroll.
        string strPrefabName = System.String.Format("Map_Ad_{0:00}", m_CurrentStage);
        G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/", strPrefabName, "G5_adv_map");
        m_scrollList = UnityEngine.GameObject.Find(strPrefabName + "_listScroll").GetComponent<UIScrollList>();

        m_nCurScoll = 0;

        // m_MyStage and m_lstAllMap must be set here, before SetCurStage and the open-map loop
        // below, because both of them walk m_lstAllMap.
        m_MyStage = GlobalMyInfo.m_StageData;
        m_lstAllMap = m_MyStage.GetAllMap(m_MyStage.CurrentStage);

        // Built here because the loop below uses it to spawn the S-grade badge; stage 3 gives
        // Map_finish_03.
        strPrefabName_GradeS = System.String.Format("Map_finish_{0:00}", m_CurrentStage);

        // Makes UpdateScroll centre the list on the current map once the list reports it has
        // started.
        m_bFirstSetScroll = true;

        // When the item shop was already open on entering, it is reopened through the same path
        // that runs after a map is picked.
        if(G5_ItemShop.m_Opened)
        {
            OpenItemShop();
        }

        //////////////////////////////

        //두번째 스테이지 이후의 경우
        if(!GlobalMyInfo.m_StageData.IsStartStage(m_CurrentStage))
        {
            // The story board is shown only once per stage, because the flag is set before the
            // prefab is created and later visits skip this block.
            if (!GlobalMyInfo.m_IsStoryBoardOpen[m_CurrentStage])
            {
                GlobalMyInfo.m_IsStoryBoardOpen[m_CurrentStage] = true;
                if (m_StoryBoard == null)
                {
                    m_StoryBoard = G5_OneLobby.inst.CreateObj(System.String.Format("UI_data/prefab/Map_story_{0:00}", m_CurrentStage), "G5_adv_map");
                }
                UnityEngine.GameObject storyBt = null;
                if (m_StoryBoard != null)
                {
                    storyBt = UnityEngine.GameObject.Find("G5_story_bt");
                }
                if (storyBt != null)
                {
                    // The story button's handler target becomes the lobby singleton; G5_story_bt
                    // below hides the board.
                    storyBt.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
                }
            }
        }

        // Runs before the open-map pass, so every map is already reset and the current map code
        // already belongs to this stage.
        SetCurStage();


        //////////////////////////////////////////////////////////////////////////

        //2. 열린 맵의 코드 구하기
        m_MyStage.GetClearMap(m_MyStage.CurrentStage, out m_lstOpenMap);

        // A map counts as open when its code appears in the cleared-map list, found by a linear
        // search.
        foreach (MyMap MyMap in m_lstAllMap)
        {
            bool bOpen = false;
            foreach (uint nOpenCode in m_lstOpenMap)
            {
                if (MyMap.MapCode == nOpenCode)
                {
                    bOpen = true;
                    break;
                }
            }
            // Closed maps are visited only while bNeedSetting is set, and the end of this loop
            // body clears it. Any continue before that point leaves the flag set, so a map whose
            // scene objects are not found is tried again on the next Start.
            if (!bOpen && !MyMap.bNeedSetting)
            {
                continue;
            }


            // 버튼 캐쉬 세팅 부분 ...
            if (MyMap.btnReal == null)
            {
                // Scene objects are found by names built from the map code: code 12 gives Map_12,
                // Map_12_img and Map_12_font. They are cached on the MyMap so later passes skip
                // the search.
                UnityEngine.GameObject obj = UnityEngine.GameObject.Find("Map_" + MyMap.MapCode);
                if (obj == null)
                {
                    continue;
                }

                MyMap.btnReal = obj.GetComponent<UIListButton>();
                if (MyMap.btnReal == null)
                {
                    continue;
                }
            }

            MyMap.btnReal.controlIsEnabled = bOpen;

            if (MyMap.btnImg == null)
            {
                string strBtnImg = "Map_" + (MyMap.MapCode) + "_img";
                if (UnityEngine.GameObject.Find(strBtnImg) == null)
                {
                    continue;
                }

                MyMap.btnImg = UnityEngine.GameObject.Find(strBtnImg).GetComponent<UIListButton>();
                if (MyMap.btnImg == null)
                {
                    continue;
                }
            }
            // The image is clickable only for an open map that already has a grade.
            MyMap.btnImg.controlIsEnabled = bOpen && (MyMap.GetGrade() != MyMap.Grade.None);

            if (MyMap.gameobjFont == null)
            {
                MyMap.gameobjFont = UnityEngine.GameObject.Find("Map_" + MyMap.MapCode + "_font");
                if (MyMap.gameobjFont == null)
                {
                    continue;
                }

            }
            UnityEngine.Vector3 pos = MyMap.gameobjFont.transform.localPosition;
            // The label's z becomes -1 when the button's object is active and the map is open, and
            // 1 otherwise.
            pos.z = ((MyMap.btnReal.gameObject.active && bOpen) ? -1.0f : 1.0f);
            MyMap.gameobjFont.transform.localPosition = pos;


            // A closed map gets a lock key on its image. An open map gets a grade bar once it is
            // graded and, for grade S, the stage's finish badge. Each of these objects is created
            // once and kept on the MyMap.
            if (bOpen == false)
            {
                if (MyMap.gameobjLockKey == null)
                {
                    MyMap.gameobjLockKey = G5_OneLobby.inst.CreateObj("UI_data/prefab/Map_key", MyMap.btnImg.transform);
                }
            }
            else
            {
                if (MyMap.progressStar == null)
                {
                    if (MyMap.GetGrade() != MyMap.Grade.None)
                    {
                        UnityEngine.GameObject obj = G5_OneLobby.inst.CreateObj("UI_data/prefab/Map_grade", MyMap.btnImg.transform, new UnityEngine.Vector3(0, -0.6f, -0.02f));
                        MyMap.progressStar = obj.GetComponent<UIProgressBar>();
                    }
                }

                if (MyMap.progressStar != null)
                {
                    // The bar fills to (grade value + 1) / 4, so a grade whose integer value is 1
                    // shows 0.5 and one whose value is 3 shows 1.0.
                    MyMap.progressStar.Value = (((int)MyMap.GetGrade()) + 1.0f) / 4.0f;
                }

                if (MyMap.gameobjGradeS == null && MyMap.GetGrade() == MyMap.Grade.S)
                {
                    MyMap.gameobjGradeS = G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/", strPrefabName_GradeS, MyMap.btnImg.transform);
                }
            }

            MyMap.bNeedSetting = false;
            
        }

        // The cleared-map list is dropped after use; Start and SetCurStage each fetch it again.
        m_lstOpenMap = null;
        // A resume kick is sent when keep-alive events are off.
        if (KeepAliveEventor.IsOn == false)
        {
            KeepAliver.Kick(eKeepAliveEvent.Kick_Resume);
        }
    }


    /// <summary>
    /// 현재 고른 맵 코드에 현재 스크롤을 맞추는 함수
    /// </summary>
    /// <param name="curMapCode"></param>
    public void SetCurScoll(uint curMapCode)
    {
        // For this unsigned code the check only rejects 0.
        if (curMapCode <= 0)
        {
            return;
        }

        string strMap = "Map_" + curMapCode;
        int CodeIdx = m_scrollList.GetItemIdx(strMap);
        if (CodeIdx < 0)
        {
            return;
        }


        // Integer division turns the item index into a column, then half the column height is
        // subtracted to centre it: index 13 with height 3 gives 13/3 - 3/2 = 4 - 1 = 3. A result
        // of 0 or less leaves the list where it is.
        int Moveidx = CodeIdx / m_scrollList.m_nArrayHeight - m_scrollList.m_nArrayHeight / 2;
        if (Moveidx <= 0)
        {
            return;
        }

        m_scrollList.ScorllX(Moveidx);
    }
    /// <summary>
    ///  스크롤 바꼈을때 마다 쓰임
    /// </summary>
    private void UpdateScroll()
    {
        // After the first centring, nothing happens until the list's scroll position changes.
        if (m_nCurScoll == m_scrollList.m_nCurScoll && !m_bFirstSetScroll)
        {
            return;
        }

        // Centring waits until the list has started, so that GetItemIdx can find the map items.
        // Until then the first-set flag stays on and this check repeats each frame.
        if (m_bFirstSetScroll && m_scrollList.IsStarted())
        {
            SetCurScoll(GlobalMyInfo.m_StageData.CurrentMapCode);
            m_bFirstSetScroll = false;
        }

        m_nCurScoll = m_scrollList.m_nCurScoll;
    }


    /*************************************************************
     *              맵 선택 및 Open 세팅 부분
     * ***********************************************************/

    public override void Update()
    {
        //1. 스크롤 갱신 부분
        UpdateScroll();
    }

    //////////////////////////////////////////////////////////////////////////
    //	맵을 선택하고 넘어갈때 구현하면 되는 함수
    //////////////////////////////////////////////////////////////////////////

    public void ChangeScene_WhenLoadingEnd(int _Select)
    {
        (GlobalMyInfo.m_StageData).CurrentMapCode = (uint)_Select;
        // Stores the chosen map, then either shows the item shop or, when the shop does not open,
        // starts the adventure directly.
        OpenItemShop();
    }

    //////////////////////////////////////////////////////////////////////////
    public void G5_story_bt()
    {
        m_StoryBoard.SetActiveRecursively(false);
    }
    //////////////////////////////////////////////////////////////////////////

    public void OnMapDown(uint nMapCode)
    {
        // If a loading image is already running, the selection is queued as its final callback
        // instead of starting another one. Either way ChangeScene_WhenLoadingEnd later receives
        // the map code cast to int.
        if (Loading_Img.Processing())
        {
            Loading_Img.LastQuitFunc(ChangeScene_WhenLoadingEnd, (int)nMapCode);
            return;
        }

        Loading_Img.On(ChangeScene_WhenLoadingEnd, (int)nMapCode);
    }
    private void OpenItemShop()
    {
        // The shop is offered only when the game server is connected and the player's level
        // reaches the equip limit, with After_Close as its close callback.
        if (ST<G5_NetMgr>.inst().IsConnectGameServer() == true)
        {
            if (GlobalMyInfo.nLevel >= ST<G5_Global>.inst().m_LimitLevelForEquip)
            {
                G5_ItemShop.Init("UIpanalmgr", After_Close, 44.0f, false);
            }
        }

        // If the shop is not open after that, equipment is cleared and the adventure starts at
        // once, and After_Close is never reached.
        if (!G5_ItemShop.m_Opened)
        {
            GlobalMyInfo.Clear_EquipItem(true);
            G5_OneLobby.inst.PlayAdventure();

        }
    }
    /// <summary>
    /// Runs when the shop closes: it sends the item-use request, applies the equipped items, then
    /// starts the adventure.
    /// </summary>
    public void After_Close()
    {
        ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();
        GlobalMyInfo.ApplyEquipItem();
        G5_OneLobby.inst.PlayAdventure();
    }
    public override void Clear()
    {
        // Destroys the grade badge, grade bar and lock key objects that Start created for each
        // map.
        foreach (MyMap MyMap in m_lstAllMap)
        {
            if (MyMap.gameobjGradeS != null)
                UnityEngine.Object.DestroyObject(MyMap.gameobjGradeS);

            if (MyMap.progressStar != null)
                UnityEngine.Object.DestroyObject(MyMap.progressStar.gameObject);

            if (MyMap.gameobjLockKey != null)
                UnityEngine.Object.DestroyObject(MyMap.gameobjLockKey);
        }
    }

    private UnityEngine.GameObject m_StoryBoard;
    /// <summary>
    /// Read once, when the object is constructed, from the stage data's current stage.
    /// </summary>
    private int m_CurrentStage = (int)(GlobalMyInfo.m_StageData).CurrentStage;
    private string strPrefabName_GradeS;
    public void SetCurStage()
    {
        bool bFind = false;
        // bFind is set when the current map code does not belong to this stage.
        if (!DataManager.IsMapInStage(m_CurrentStage, GlobalMyInfo.m_StageData.CurrentMapCode))
            bFind = true;

        m_MyStage.GetClearMap(m_MyStage.CurrentStage, out m_lstOpenMap);



        // Every map is reset with Init. When bFind is set, each open map in turn overwrites the
        // current map code, so the last open map in list order wins: with maps 1, 2 and 3, of
        // which 1 and 2 are cleared, the current map becomes 2.
        foreach (MyMap MyMap in m_lstAllMap)
        {
            MyMap.Init();
            bool bOpen = false;
            foreach (uint nOpenCode in m_lstOpenMap)
            {
                if (MyMap.MapCode == nOpenCode)
                {
                    bOpen = true;
                    break;
                }
            }
            if (bOpen && bFind)
            {
                GlobalMyInfo.m_StageData.CurrentMapCode = MyMap.MapCode;
            }
        }

        m_lstOpenMap = null;

        // Forces a full garbage collection after the list is dropped.
        System.GC.Collect();
    }
    //////////////////////////////////////////////////////////////////////////

    bool m_bFirstSetScroll = true;
}
