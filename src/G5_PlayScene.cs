/*
 * Runs one play session of a tile-swapping block game. Start2 picks the map and Initialize builds
 * the board, camera, bell items, UI, timer and hint state, then sets the game state to Loading.
 * Each frame, Update2 runs the shared CommandList and then acts on GameStateMgr.State. Play
 * normally moves Loading → Ready → Play, and later to Clear, TimeUp or GameOver and then
 * NextScene; many of these moves are queued as Command_ChangeGameState. In multiplayer mode,
 * NetworkUpdate feeds server packets into GlobalMyInfo and the UI. Release tears the session down,
 * so Start2 must run again before Update2 does anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class G5_PlayScene
{
    /// <summary>
    /// Command queue for this session. Initialize hands it by ref to the UI, the game library and
    /// the hint manager. Release sets it to null, and OnPause checks for that. Several methods set
    /// m_EnablePush to true just before a push and back to false right after.
    /// </summary>
    protected CommandList m_pCommandList;
    /// <summary>
    /// Copied from the stage data in Start2. UpdateState_Loading uses it to look up the multi map's
    /// Ending_SecTime.
    /// </summary>
    protected uint m_CurrentMapCode;

    /// <summary>
    /// Bell manager singleton. Initialize empties and refills it each time a map is built.
    /// </summary>
    protected G5_BellManager m_pBellMgr;

    /// <summary>
    /// Countdown in seconds for the NextScene state, reduced by Time.deltaTime each frame.
    /// UpdateState_Clear sets it to 0, so the result scene starts on the first NextScene frame.
    /// </summary>
    protected float m_PeriodTime;

    /// <summary>
    /// Lets the Adventure clear work and the time-up popup run only once. UpdateState_Ready clears
    /// both flags.
    /// </summary>
    private bool m_IsPopup_Clear;
    private bool m_IsPopup_TimeUp;

    /// <summary>
    /// Makes a multiplayer session send REQ_LOADING_END only once. Start2 resets it.
    /// </summary>
    private bool m_SentLoadingReport;
    
    /// <summary>
    /// Set to DateTime.Now in Start2 and again when the loading report is sent.
    /// </summary>
    private DateTime m_WaitingGap_for_Receive_Loading;

    /// <summary>
    /// These three counters are reset in Initialize. SendREQ_GAME_INFO_Current reads them through
    /// G5_OneLobby.inst.m_GameMain.
    /// </summary>
    public byte m_UsedHintCount;
    public byte m_UsedMixCount;
    public byte m_MaxComboCount;
    public bool m_IsInitialize;
    /// <summary>
    /// True while the rank1 effect is the one shown. UpdateRankingEffect flips it when the lead
    /// changes.
    /// </summary>
    private bool m_Was1st = true;
    /// <summary>
    /// With the default of 3, FirstHint queues a hint for players of level 1, 2 or 3.
    /// </summary>
    public int MIN_HINT_LEVEL = 3;         // 요 레벨 이하일땐 최초 1회만 힌트 보여줌

    public G5_PlayScene()
    {
    }

    // 실제 시작
    virtual public void Start2()
    {
        // Reset to 99 at each session start. Set_EVENT_GAME_END later overwrites it with the
        // server's count for this player.
        GlobalMyInfo.m_Receive_CountOfRemainBlock = 99;
        m_Was1st = true;
        m_IsInitialize = true;
        // Sets Time.timeScale back to 1. OnPause tolerates m_pCommandList still being null or left
        // over from an earlier session at this point.
        OnPause(false);
        m_SentLoadingReport = false;
        m_WaitingGap_for_Receive_Loading = DateTime.Now;
        // 프리팹 매니져의 pool 이니셜라이즈
        ST<InstantPrefabMgr>.inst().Initialize(ST<G5_Global>.inst().m_InitializePos_Block);
        // 커맨드 리스트
        m_pCommandList = new CommandList();
        // A fresh list each session, so commands queued in an earlier session are not carried
        // over.
        m_pCommandList.Initialize();
        // 입력받은 맵정보 세팅
        if (ST<Util>.inst().IsUsingMap)
        {
            // When the Util debug switch is on, its map code overwrites the stage data before it
            // is read.
            GlobalMyInfo.m_StageData.CurrentMapCode = ST<Util>.inst().DebugingMapCode;
        }
        m_CurrentMapCode = GlobalMyInfo.m_StageData.CurrentMapCode;
        // 입력받은 맵코드로 맵이름 추출
        string mapFileName;
        // Multiplayer maps and single-player maps come from separate tables; both give the map
        // file name.
        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
        {
            mapFileName = DataManager.GetMapData_Multi(m_CurrentMapCode).m_strMapFile;
        }
        else
        {
            mapFileName = DataManager.GetMapData(m_CurrentMapCode).m_strMapFile;
        }
        // 맵 초기화
        Initialize(mapFileName);
    }

    // 초기화 : 맵 만들기 : 스페셜스테이지에서 맵 만들기 때문에 Start와 별도로 둠.
    public void Initialize(string _MapName)
    {
        // These are reset here rather than in Start2, so a map built by calling Initialize alone
        // also starts with zero counts.
        m_MaxComboCount = 0;
        m_UsedHintCount = 0;
        m_UsedMixCount = 0;

        // 보드와 타일과 블럭 리스트 초기화 : 맵데이터 대입.
        G5_BlockMgr.Initialize(ST<G5_Global>.inst().m_InitializePos_Block, _MapName, string.Empty, false);
        // 카메라 제한치 세팅
        G5_PlayCamera.Initialize_LimitRect(G5_Global.m_TotalCountWidth, G5_Global.m_TotalCountHeight);
        // 카메라 위치 복구
        G5_PlayCamera.Recovery_InitialPos();
        // 무시할 블럭 리스트 초기화 : 맵할당이 되야 하기때문에 BlockMgr 이후에 초기화가 가능함.
        ST<G5_IgnoreBlockList>.inst().initialize(G5_Global.m_TotalCountWidth, G5_Global.m_TotalCountHeight);
        // 벨 매니져 초기화
        m_pBellMgr = ST<G5_BellManager>.inst();
        // The bells are emptied and then filled with M_MaxItemCount items, all of sort 40500000.
        // The same value, cast to uint, is the first argument to G5_GameUI.Initialize.
        m_pBellMgr.Initialize();
        m_pBellMgr.PopItem_All();
        int Sort = 40500000;
        for (int i = 0; i < m_pBellMgr.M_MaxItemCount; i++)
        {
            m_pBellMgr.PushItem(Sort);
        }
        // UI 초기화
        BalanceData pData = DataManager.GetBalanceData();
        // Mix and hint counts and the no-move delay come from the balance data; the gauge maximum
        // comes from the bell manager.
        G5_GameUI.Initialize((uint)Sort, pData.Mix_Count, pData.Hint_Count, m_pBellMgr.M_MaxBellGage, pData.NoMove_DelayTime);
        {// 멀티모드인 경우 상대방 정보도 보여줌
            // In multiplayer mode only, the game object manager is created at the block start
            // position.
            if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
            {
                ST<G5_GameObjMgr>.inst().Create(ST<G5_Global>.inst().m_InitializePos_Block);
            }
        }

        G5_GameUI.SetCommandList(ref m_pCommandList);
        G5_GameUI.SetMaxItemCount(m_pBellMgr.M_MaxItemCount);
        uint sec;
        // Uses the same table choice as Start2, but reads the map code from the stage data instead
        // of m_CurrentMapCode.
        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
        {
            sec = DataManager.GetMapData_Multi(GlobalMyInfo.m_StageData.CurrentMapCode).Ending_SecTime;
        }
        else
        {
            sec = DataManager.GetMapData(GlobalMyInfo.m_StageData.CurrentMapCode).Ending_SecTime;
        }
        G5_GameUI.InitRemainTime_Max((int)sec);     // 시간을 sec 로 설정
        // Timer and item buttons stay off until UpdateState_Ready turns them on.
        G5_GameUI.EnableTimer(false);
        G5_GameUI.EnableItemButtons(false);
        // swapping lib
        G5_BlockMgr.m_GameLib.SetCommandList(ref m_pCommandList);
        // Remain Board Mgr
        ST<G5_RemainBoardMgr>.inst().DestroyAll();
        // HintMgr
        G5_HintMgr.DestroyAll();
        G5_HintMgr.Initialize(ref m_pCommandList);

        // 모든 준비 끝 로딩완료. 
        GameStateMgr.SetState(GameStateMgr.eState.Loading);
    }

    private void Set_EVENT_GAME_END(ref PACKET _ReceivedPacket)
    {
        // First logs every entry. Then it queues the change to Clear, and then it copies the
        // results into GlobalMyInfo. Example: a win (IsWin == 1) outside a friend match increases
        // m_nWinCount and resets m_nContinuousLossCount to 0. A loss in a friend match changes
        // only m_IsMultiWin.
        EVENT_GAME_END packet = new EVENT_GAME_END(ref _ReceivedPacket);
        ST<Util>.inst().Log("EVENT_GAME_END Me : " + GlobalMyInfo.m_UID + " ===========PlayerCount : " + packet.Count);
        for (int i = 0; i < packet.Count; i++)
        {
            ENDING_USER_INFO info = packet.UserInfo[i];
            ST<Util>.inst().Log("UID:" + info.Uid + "\nIsWin : " + info.IsWin + "\nRemainBlock: " + info.RemainBlockCount);
        }
        // Pushing is enabled only around this one push and then turned off, so input can no longer
        // queue commands after the game ends.
        m_pCommandList.m_EnablePush = true;
        m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.Clear, 0));
        m_pCommandList.m_EnablePush = false;

        // 상대방이 있으면 다시 통신할 수 있게 해줌.
        if (packet.Count >= 2)
        {
            // Done only when the packet lists at least two players.
            MultiEnemyList.SetEnter(true, "EVENT_GAME_END Player 2 !!");
            GlobalMyInfo.Set_IsAbnormalGameExit(false, 1);
        }

        for (int i=0; i<packet.Count; i++)
        {
            ENDING_USER_INFO info = packet.UserInfo[i];
            // The entry with this player's UID fills slot 0 of m_CountOfRemainBlock and the
            // streak, coin and experience fields. Every other entry writes slot 1, so if there
            // were several, the last one is kept.
            if (info.Uid == GlobalMyInfo.m_UID)
            {
                {
                    GlobalMyInfo.m_Straight_Win_Count_Current = (int)info.Winning_Streak_Count;
                    GlobalMyInfo.m_WinBonusCoin = info.WinBounsCoin;
                    GlobalMyInfo.m_Straight_Win_BonusCoin = info.Winning_Streak_BounsCoin;

                    GlobalMyInfo.mExp = (int)info.TotalExp;
                    GlobalMyInfo.m_CountOfRemainBlock[0] = info.RemainBlockCount;
                    GlobalMyInfo.m_Receive_CountOfRemainBlock = info.RemainBlockCount;
                    // Only IsWin == 1 counts as a win; any other value is handled as a loss.
                    if (info.IsWin == 1)
                    {
                        GlobalMyInfo.m_IsMultiWin = true;
                        GlobalMyInfo.m_nContinuousLossCount = 0;
                        if (GlobalMyInfo.m_IsFightToFriend == false)
                        {
                            ++GlobalMyInfo.m_nWinCount;
                        }
                    }
                    else
                    {
                        GlobalMyInfo.m_IsMultiWin = false;
                        if (GlobalMyInfo.m_IsFightToFriend == false)
                        {
                            GlobalMyInfo.m_nLostCount++;
                            ++GlobalMyInfo.m_nContinuousLossCount;
                        }
                    }
                }
            }
            else
            {
                GlobalMyInfo.m_CountOfRemainBlock[1] = info.RemainBlockCount;
                MultiEnemyList.Set_Straight_win_Count(info.Winning_Streak_Count);

                if (info.IsWin == 1)
                {
                    GlobalMyInfo.m_IsMultiWin_Enemy = true;
                }
                else
                {
                    GlobalMyInfo.m_IsMultiWin_Enemy = false;
                }
            }
        }

    }

    private void Set_ANS_GAME_INFO(ref PACKET _ReceivedPacket)
    {
        // Ignored on a nonzero AnsCode or when the packet carries this player's own UID. Otherwise
        // it walks the 8×10 MapData grid as [y, x], copies each cell to the minimap, and counts
        // cells equal to 1 as the opponent's remaining blocks. Example: three cells equal to 1
        // give remainBlock = 3.
        ANS_GAME_INFO ans = new ANS_GAME_INFO(ref _ReceivedPacket);
        if (ans.AnsCode != 0)
            return;

        if (ans.Uid == GlobalMyInfo.m_UID)
            return;

        uint remainBlock = 0;

        for (int y = 0; y < 8; ++y)
        {
            for (int x = 0; x < 10; ++x)
            {
                int state = ans.MapData[y, x];
                if (state == 1)
                {
                    ++remainBlock;
                }
                G5_GameUI.SetMinimapState(x, y, state);
            }
        }

        SetOtherUserReaminCount(remainBlock);
    }

    /// <summary>
    /// Updates the enemy count in the UI and in slot 1. At 5 or fewer it turns the warning on. A
    /// count of 0 stops there. For 1 to 5 it removes any g5_left_1 to g5_left_5 clones and then
    /// spawns the effect numbered by the count. Example: 3 pushes "effect_prefab/g5_left_3" at
    /// (7.7, 4.3, 0).
    /// </summary>
    private void SetOtherUserReaminCount(uint RemainBlock)
    {
        G5_GameUI.SetRemainCount_Enemy(RemainBlock);
        GlobalMyInfo.m_CountOfRemainBlock[1] = RemainBlock;

        if (RemainBlock <= 5)
        {
            G5_WarningMgr.On();
        }

        if (RemainBlock <= 0)
        {
            return;
        }
        else if (RemainBlock <= 5)
        {
            {
                string pObjName;
                for (int i = 1; i <= 5; ++i)
                {
                    pObjName = "g5_left_" + i + "(Clone)";
                    G5_OneLobby.inst.DestroyObj_Immediately(pObjName);
                }
            }

            ST<InstantPrefabMgr>.inst().push_ByPos("effect_prefab/g5_left_" + RemainBlock, new Vector3(7.7f, 4.3f, 0), true);
        }
    }

    private void Set_ANS_CONTINUE_GAME_INFO(ref PACKET _ReceivedPacket)
    {
        // Only AnsCode 0 updates the cash and continues the game; any other code is ignored.
        ANS_CONTINUE_GAME_INFO ans = new ANS_CONTINUE_GAME_INFO(ref _ReceivedPacket);
        if (ans.AnsCode == 0)
        {
            GlobalMyInfo.m_nCash = (int)ans.TotalCash;
            G5_GameUI.Continue_Game();
        }
    }

    /// <summary>
    /// Acts only while still in Loading. It moves to Ready, requests item-use data and shows the
    /// rank1 effect. Then it passes the seconds between mPauseOnTime and mPauseOffTime to
    /// UpdateTimer.
    /// </summary>
    public void ResumeGame_ByReConnect()
    {
        Loading_Img.OffAll(4);
        if (GameStateMgr.State == GameStateMgr.eState.Loading)
        {
            GameStateMgr.SetState(GameStateMgr.eState.Ready);
            ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();
            // 레디효과(동전)
            ST<InstantPrefabMgr>.inst().push("effect_prefab/g5_multi_rank1");
            G5_GameUI.UpdateTimer((float)(G5_OneLobby.inst.mPauseOffTime - G5_OneLobby.inst.mPauseOnTime).TotalSeconds, true);
        }
    }

    public void Set_ANS_GAMEROOM_STATE_INFO(ref PACKET _ReceivedPacket)
    {
        ANS_GAMEROOM_STATE_INFO packet = new ANS_GAMEROOM_STATE_INFO(ref _ReceivedPacket);

        // Ignored while an abnormal exit is flagged and in every state except Play.
        if (GlobalMyInfo.m_IsAbnormalGameExit)
            return;

        if (GameStateMgr.State != GameStateMgr.eState.Play)
            return;

        if(packet.GameState == 1)
        {
            // 상대방 게임 종료. 나는 느려서 게임이 진행중인 상태
            GlobalPopup.Just_ShutDown();
            // PushCommand_Clear enables pushing just for the Clear command, so it works even when
            // pushing was turned off.
            PushCommand_Clear();
            return;
        }

        // Reads exactly two entries. A mismatch in this player's own count sends the full board
        // back (SendREQ_GAME_INFO_Current); the other entry updates the enemy count.
        for (int i=0; i<2; ++i)
        {
            GAMEROOM_USER_REMAIN_STATE info = packet.UserState[i];
            if(info.Uid == GlobalMyInfo.m_UID)
            {
                // 서버에서 받은 블럭 갯수가 클라이언트 블럭 갯수와 다르면 동기화한다.
                if (GlobalMyInfo.m_CountOfRemainBlock[0] != info.RemainCount)
                {
                    SendREQ_GAME_INFO_Current();
                }
            }
            else
            {
                SetOtherUserReaminCount(info.RemainCount);
            }
        }
    }

    public void Set_ANS_LOADING_END(ref PACKET _ReceivedPacket)
    {
        ANS_LOADING_END packet = new ANS_LOADING_END(ref _ReceivedPacket);
        // Every answer code hides the loading image. Codes not handled in the switch change
        // nothing else.
        ST<Util>.inst().Log("ANS_LOADING_END : " + (ANS_LOADING_END.eAnsCode)packet.AnsCode);
        Loading_Img.OffAll(5);

        // 멀티에서는 모든 매칭 완전 종료 시점에 게임 시작 UI 날림.
        switch ((ANS_LOADING_END.eAnsCode)packet.AnsCode)
        {
            case ANS_LOADING_END.eAnsCode.SUCCESS:              
                // Same start sequence as ResumeGame_ByReConnect, plus storing the server's
                // sequence number for logs.
                ST<G5_NetMgr>.inst().SendREQ_USE_ITEM();       // 첫시작시 사용아이템 정보 요청
                GameStateMgr.SetState(GameStateMgr.eState.Ready);
                // 레디효과(동전)
                ST<InstantPrefabMgr>.inst().push("effect_prefab/g5_multi_rank1");
                GlobalMyInfo.Sequence_Number_forServerLog = packet.Sequence_Number;
                break;
            case ANS_LOADING_END.eAnsCode.ANSCODE_OPPONENT_DISCONNECT:
                {
                    // Both failure cases release the session first and then open a popup with a
                    // fixed message ID. A disconnect returns to the multi lobby; an unknown error
                    // goes to the matching room.
                    Release_n_GoToMultiFind(true);
                    {
                        GlobalPopup.Popup(70000154);
                    }
                    break;
                }
            // An unfreezing timeout does nothing here, so the session stays in Loading.
            case ANS_LOADING_END.eAnsCode.ANSCODE_UNFREEZING_TIMEOUT:
                break;
            case ANS_LOADING_END.eAnsCode.ANSCODE_UNKNOWN_ERROR:
                {
                    Release_n_GoToMatchingRoom(true);
                    {
                        GlobalPopup.Popup(70000134);
                    }
                    break;
                }
        }
    }

    virtual public void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        // Protocols without a case are ignored.
        TALTETIA_GAME_PROTOCOL ptcl = (TALTETIA_GAME_PROTOCOL)_ReceivedPacket.GetPtcl();

        switch (ptcl)
        {
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAMEROOM_STATE_INFO:
                {
                    Set_ANS_GAMEROOM_STATE_INFO(ref _ReceivedPacket);
                }
                break;
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_LOADING_END:
                {
                    Set_ANS_LOADING_END(ref _ReceivedPacket);
                }
                break;
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_CONTINUE_GAME_INFO:
                {
                    Set_ANS_CONTINUE_GAME_INFO(ref _ReceivedPacket);
                }
                break;
            case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_GAME_END:
                {
                    Set_EVENT_GAME_END(ref _ReceivedPacket);
                }
                break;
            case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAME_INFO:
                {
                    Set_ANS_GAME_INFO(ref _ReceivedPacket);
                }
                break;
        }
    }

    public void Release_n_GoToMultiFind(bool _bRet)  // 로딩중에 이탈된 케이스
    {
        // The caller ID passed to Release is only written to the log.
        Release(3);

        {
            GlobalMyInfo.Initiailize_MultiProperty();
            G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_LOBBY);
        }
    }

    private void Release_n_GoToMatchingRoom(bool _bRet)  // 로딩중에 이탈된 케이스
    {
        Release(4);

        {
            // Read before Initiailize_MultiProperty runs, so the lobby choice uses the flag from
            // the game just left.
            bool isFriendBattle = GlobalMyInfo.m_IsFightToFriend;
            GlobalMyInfo.Initiailize_MultiProperty();
            if (isFriendBattle)
                G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_FRIEND);
            else
                G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MULTI_RANDOM);
        }
    }

    // 매 프레임 마다 처리
    public void Update2()
    {
        // Does nothing before Start2 or after Release, so the nulled command list is never
        // updated. Queued commands run before the state update in each frame.
        if (!m_IsInitialize) { return; }
        // 커맨드 리스트에 있는 커맨드 처리.
        if (m_pCommandList.update()) {  }
        // 게임 상태에 따른 업데이트
        UpdateState();
        // 이어하기 체크
        G5_GameUI.Update_CheckReceiveContinue();
        
        // for Debug.............................
        __DebugTest();
    }

    // 스테이지가 종료될 때 처리
    public void Release(byte _Caller)
    {
        // _Caller is used only in this log line. The two release helpers pass 3 and 4.
        ST<Util>.inst().Log("___________PlayScene Release() _________Caller : " + _Caller);

        // Clearing the flag first stops Update2 from running the now-null command list.
        m_IsInitialize = false;
        m_pCommandList = null;

        // Both rank effects are removed because either one may be showing (see
        // UpdateRankingEffect).
        G5_OneLobby.inst.DestroyObj_Immediately("g5_multi_rank1(Clone)");
        G5_OneLobby.inst.DestroyObj_Immediately("g5_multi_rank2(Clone)");
        G5_WarningMgr.Off();
        G5_SelectMgr.Off();
        G5_SelectMgr.Clear();
        
        // RemainBoard
        ST<G5_RemainBoardMgr>.inst().DestroyAll();
        // HintMgr
        G5_HintMgr.DestroyAll();
        // UI
        G5_GameUI.Release();

        // GameObjMgr
        ST<G5_GameObjMgr>.inst().Release();
    }

    // 게임 진행 사항에 따른 업데이트
    virtual protected void UpdateState()
    {
        // Building and Clear_Fly have no case, so in those states only the command list runs.
        switch (GameStateMgr.State)
        {
        case GameStateMgr.eState.Loading:
                UpdateState_Loading();
            break;
        case GameStateMgr.eState.Ready:
                UpdateState_Ready();
            break;
        case GameStateMgr.eState.Play:
                {
                    UpdateState_Play();
                }
            break;
        case GameStateMgr.eState.TimeUp:
                UpdateState_TimeUp();
            break;
        case GameStateMgr.eState.GameOver:
                UpdateState_GameOver();
            break;
        case GameStateMgr.eState.Clear:
                UpdateState_Clear();
            break;
        case GameStateMgr.eState.NextScene:
            // Once the countdown reaches zero, the scene changes to the multi or single result
            // screen, chosen by the current mode.
            m_PeriodTime -= Time.deltaTime;
            if (m_PeriodTime <= 0)
            {
                if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
                {
                    G5_OneLobby.inst.GameToResult_Multi();
                }
                else
                {
                    G5_OneLobby.inst.GameToResult();
                }
            }
            break;
        }
    }


    // ------------------------------------------------------------------ 로딩
    protected void UpdateState_Loading()
    {
        // Multiplayer: sends the map's end time and this player's remaining count once, sets both
        // count slots to that value, and then waits for ANS_LOADING_END to leave Loading. Single
        // player: switches straight to Building, so this branch runs only once. It queues the
        // board, block and layer builds, then Ready after 0.2 s.
        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
        {
            if (m_SentLoadingReport)
            {
                return;
            }

            MapData_Multi mapdata = DataManager.GetMapData_Multi(m_CurrentMapCode);
            uint remain = G5_BlockMgr.get_RemainCountUntilGoal();
            ST<G5_NetMgr>.inst().SendREQ_LOADING_END((int)mapdata.Ending_SecTime, (int)remain);
            for(int i = 0; i < 2; ++i)
            {
                GlobalMyInfo.m_CountOfRemainBlock[i] = remain;
            }

            m_SentLoadingReport = true;
            m_WaitingGap_for_Receive_Loading = DateTime.Now;

            // 빌딩시 아이템 이펙트 delay 오류 replacement 바로 날리기 위해서 미리 적용시켜버림.
            G5_BlockMgr.Adjust_EquipItem_Effect();
            Loading_Img.On_Unlimit(2);
        }
        else
        {
            GameStateMgr.SetState(GameStateMgr.eState.Building);
            m_pCommandList.pushClass(new Command_BuildingBoard(ref m_pCommandList));
            m_pCommandList.pushClass(new Command_BuildingBlock(ref m_pCommandList, 0.01f));
            m_pCommandList.pushClass(new Command_BuildingLayer(ref m_pCommandList, 0.5f));
            m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.Ready, 0.2f));
        }
    }


    // ------------------------------------------------------------------ 준비
    public void FirstHint()
    {
        if (GlobalMyInfo.nLevel <= MIN_HINT_LEVEL)
            m_pCommandList.pushClass(new Command_G5_Hint());
    }

    /// <summary>
    /// Runs for one frame only, because it ends by switching to Play. It closes popups, turns the
    /// warning off, resets the once-only popup flags, shows the start effect at the camera position
    /// and enables input, timer and item buttons.
    /// </summary>
    virtual protected void UpdateState_Ready()
    {
        GlobalPopup.Just_ShutDown();

        G5_WarningMgr.Off();

        // Opens the queue for play-phase input. PushCommand_TimeUp, PushCommand_Clear and
        // Set_EVENT_GAME_END close it again.
        m_pCommandList.m_EnablePush = true;

        m_IsPopup_Clear = false;
        m_IsPopup_TimeUp = false;
        Vector3 ef_Pos = new Vector3();
        ef_Pos = G5_PlayCamera.M_CurrentPosition;
        GameObject _gObj = ST<InstantPrefabMgr>.inst().push_ByPos("effect_prefab/g5_start_ef", ef_Pos, false);
        if (_gObj == null)
            ST<Util>.inst().Log("ERROR ::  g5_start_ef");
        // The start effect calls FirstHint (through G5_UseHint) by name when it ends, as the missing
        // prefab's DestroyMySelf did.
        DestroyMySelf start = _gObj.AddComponent<DestroyMySelf>();
        // A chained assignment gives m_ID and NameOfFunction the same string; the effect fires
        // after a 2.0 s delay.
        start.m_ID = start.NameOfFunction = "G5_UseHint";
        start.m_Delay = 2.0f;

        Loading_Img.OffAll(6);
        G5_BlockMgr.MakeSpareBlock();
        G5_PlayCamera.M_Enable = true;
        // Both the player's and the enemy's displayed counts start at this player's own remaining
        // count.
        uint remainCount = G5_BlockMgr.get_RemainCountUntilGoal();
        G5_GameUI.SetRemainCount(remainCount);
        G5_GameUI.SetRemainCount_Enemy(remainCount);
        G5_HintMgr.play();

        G5_GameUI.EnableTimer(true);
        G5_GameUI.EnableItemButtons(true);
        G5_MouseMgr.Initialize();

        GameStateMgr.SetState(GameStateMgr.eState.Play);

        if (G5_BlockMgr.IsScrollMap())
        {
            ST<G5_GameGuideMgr>.inst().ShowGuide(GuideData.GuideType.SCROLL_USE, false);
        }

         if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
        {
            // Fills the minimap from this player's board. A cell is 0 when it has no board or its
            // board type is Use or None, and 1 otherwise. SendREQ_GAME_INFO_Current sends the
            // server the same rule.
            for (int y = 0; y < 8; ++y)
            {
                for (int x = 0; x < 10; ++x)
                {
                    G5_Board _Board = G5_BlockMgr.m_GameLib.GetBoard(x, y);
                    int state = 1;
                    if (_Board == null)
                        state = 0;
                    else if (_Board.m_eBoard == enum_G5_Board.eG5_Board_Use || _Board.m_eBoard == enum_G5_Board.eG5_Board_None)
                        state = 0;
                    G5_GameUI.SetMinimapState(x, y, state);
                }
            }
        }

    }

    // ------------------------------------------------------------------ 진행
    protected void UpdateState_Play()
    {
        // The UI and hints update every frame, but mouse input is skipped while the camera is
        // moving.
        if (!m_IsInitialize) { return; }

        G5_GameUI.Update();
        G5_HintMgr.update();

        if (G5_PlayCamera.M_IsMoving) { return; }


        SwapResult ret;
        bool bBombing;
        G5_MouseMgr.Update(out ret, out bBombing);

        if (bBombing)
        {
            // Bombing targets the clicked cell. If there is no block there, the item selection is
            // cleared and the frame ends.
            POINT _ptScale = new POINT(G5_MouseMgr.m_ClickedIPos.Index.m_Width, G5_MouseMgr.m_ClickedIPos.Index.m_Height);
            int _ItemCode = (int)G5_GameUI.GetItem();
            GameObject _pObj = G5_BlockMgr.GetBlock(_ptScale, false);
            if (_pObj == null)
            {
                G5_GameUI.RemoveItemSelection();
                return;
            }

            G5_Attribute_Block block = _pObj.GetComponent<G5_Attribute_Block>();
            // For a block sort strictly between eG5_Block_6 and eG5_Block_Lightning_Attribute, the
            // item code becomes 0. PushCommand_Bombing then uses the block's own sort instead of
            // the selected item's sort.
            if (block.m_Sort > enum_G5_Block.eG5_Block_6 && block.m_Sort < enum_G5_Block.eG5_Block_Lightning_Attribute)
            {
                _ItemCode = 0;
            }
            PushCommand_Bombing(_ptScale.m_Width, _ptScale.m_Height, _ItemCode, block.m_Sort);
            G5_GameUI.RemoveItemSelection();
        }

        // Swap_Success queues the swap, the explosions and the drop-and-regenerate pass. Swap_Able
        // queues the same swap twice, the second time with the last flag set to true. Swap_Unable
        // queues nothing.
        switch (ret)
        {
        case SwapResult.Swap_Success:
                {
                    m_pCommandList.pushClass(new Command_BlocksSwapping(G5_MouseMgr.m_ClickedIPos.Index.m_Width, G5_MouseMgr.m_ClickedIPos.Index.m_Height, G5_MouseMgr.m_eDirectionOfDragged, false));
                    m_pCommandList.pushClass(new Command_BlocksExplosioning(ref m_pCommandList));
                    m_pCommandList.pushClass(new Command_BlocksDragDownAndRegening(ref m_pCommandList, false));
                    G5_MouseMgr.CancelClickedObj();
                }
            break;
        case SwapResult.Swap_Able:
                {
                    m_pCommandList.pushClass(new Command_BlocksSwapping(G5_MouseMgr.m_ClickedIPos.Index.m_Width, G5_MouseMgr.m_ClickedIPos.Index.m_Height, G5_MouseMgr.m_eDirectionOfDragged, false));
                    m_pCommandList.pushClass(new Command_BlocksSwapping(G5_MouseMgr.m_ClickedIPos.Index.m_Width, G5_MouseMgr.m_ClickedIPos.Index.m_Height, G5_MouseMgr.m_eDirectionOfDragged, true));
                    G5_MouseMgr.CancelClickedObj();
                }
            break;
        case SwapResult.Swap_Unable:
            break;
        }
        {
            UpdateRankingEffect();
        }
        // The warning turns on at 10 seconds or less left. Above that, it is turned off only if it
        // is enabled.
        if (G5_GameUI.GetLeftTime() <= 10)
            G5_WarningMgr.On();
        else if (G5_WarningMgr.IsEnable())
            G5_WarningMgr.Off();
    }

    // ------------------------------------------------------------------ 클리어
    virtual protected void UpdateState_Clear()
    {
        // In Adventure mode, clear grading and the bonus work run once, guarded by
        // m_IsPopup_Clear. Other modes only call OnGameEnd. Switching to Clear_Fly right after
        // means this method is not re-entered in the next frame.
        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure)
        {
            if (m_IsPopup_Clear == true)
                return;

            m_IsPopup_Clear = true;

            { // 미션 클리어에 따른 시간보너스, 일반보너스 코인 셋팅

                G5_GameUI.ClearThisStage();
            }

            { // 현재 업적 달성도 찾기, 해금 업적 확인
                GlobalMyInfo.CalculateClearGrade();

                GlobalMyInfo.OnGameEnd();
                GlobalMyInfo.CheckCurMapGrade();
            }
        }
        else
        {
            GlobalMyInfo.OnGameEnd();
        }

        G5_GameUI.ShowLoadingForGameClear(true);

        // With zero, NextScene goes to the results on its first frame. The ending animation runs
        // first, and then NextScene is queued, with pushing allowed only around these two pushes.
        m_PeriodTime = 0;
        m_pCommandList.m_EnablePush = true;
        GameStateMgr.SetState(GameStateMgr.eState.Clear_Fly);
        m_pCommandList.pushClass(new Command_BlocksEnding());
        m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.NextScene, 0f));
        m_pCommandList.m_EnablePush = false;

        G5_GameUI.EnableItemButtons(false);
        G5_Pause.Enable(false);
    }

    virtual protected void UpdateState_TimeUp() // Stage TimeOut
    {
        // Shows the time-up UI only once per session; UpdateState_Ready resets the flag.
        if (m_IsPopup_TimeUp == true)
            return;

        m_IsPopup_TimeUp = true;

        G5_GameUI.ShowTimeUp();
    }

    virtual protected void UpdateState_GameOver() // Stage Continue
    {
        // Goes straight to NextScene without setting m_PeriodTime, so the countdown starts from
        // whatever value it already holds.
        G5_GameUI.ShowLoadingForGameClear(true);
        GameStateMgr.SetState(GameStateMgr.eState.NextScene);
    }

    // 가이드 해제
    public void CloseGuidePage()
    {
        // Compares the ToString of the current command with that of a new Command_GuideOpen. Only
        // on a match does it cast the current command and close its page.
        ICommand _curCommand = m_pCommandList.GetCurrent();
        if (_curCommand != null)
        {
            Command_GuideOpen cmd = new Command_GuideOpen();
            if (_curCommand.ToString() == cmd.ToString())
            {
                cmd = (Command_GuideOpen)_curCommand;
                cmd.ClosePage();
            }
        }
    }

    // 디버깅용 함수
    virtual protected void __DebugTest()
    {
        // Debug keys work only in the editor or when DebugMessageMgr is enabled.
        if (Application.isEditor == false && !DebugMessageMgr.IsEnable())
            return;

        // 가이드 닫기
        if (Input.GetKeyUp(KeyCode.T))
        {
            CloseGuidePage();
        }


        // 힌트 허용
        if (Input.GetKeyUp(KeyCode.Keypad0))
        {
            GlobalMyInfo.m_StageData.btHintMode = 1;
        }

        // 힌트 금지
        if (Input.GetKeyUp(KeyCode.Keypad1))
        {
            GlobalMyInfo.m_StageData.btHintMode = 0;
        }

        // 힌트 자동 변경 허용
        if (Input.GetKeyUp(KeyCode.Keypad2))
        {
            GlobalMyInfo.m_StageData.btHintAutoChangeMode = 1;
        }

        // 힌트 자동 변경 금지
        if (Input.GetKeyUp(KeyCode.Keypad3))
        {
            GlobalMyInfo.m_StageData.btHintAutoChangeMode = 0;
        }

        if (Input.GetKeyUp(KeyCode.F2))
        {
            // 미션 달성 시켜버림
            __Debug_ClearStage();
        }

        // 타임 업
        if (Input.GetKeyUp(KeyCode.Q))
        {
            m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.TimeUp, 0f));
        }

        // 움직임 없음
        if (Input.GetKeyUp(KeyCode.W))
        {
            m_pCommandList.pushClass(new Command_G5_NoMoving(ref m_pCommandList));
        }

        // 시간 10초 증가
        if (Input.GetKeyUp(KeyCode.R))
        {
            // Positive values add time and negative values remove it (see the F key below).
            G5_GameUI.UpdateTimer(10, true);
        }

        // 시간 10초 감소
        if (Input.GetKeyUp(KeyCode.F))
        {
            G5_GameUI.UpdateTimer(-10, true);
        }

        // 타임 시간 40초로 설정.
        if (Input.GetKeyUp(KeyCode.T))
        {
            G5_GameUI.InitRemainTime_Max(40);
        }

        // 번개 사용 가이드 열기
        if (Input.GetKeyUp(KeyCode.Y))
        {
            List<GameObject> vGuideBlocks = new List<GameObject>();
            GameObject _Block = G5_BlockMgr.GetBlock(5, 5, false);
            vGuideBlocks.Add(_Block);
            m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.LIGHTNING_USE, vGuideBlocks));
        }

        // 힌트 아이템 사용
        if (Input.GetKeyUp(KeyCode.F1))
        {
            G5_HintMgr.UseHint();
        }

        if (Input.GetKeyUp(KeyCode.C))   // 아이템 사용 카운트 셋팅
        {
            G5_GameUI.SetItemCount(3);
        }

        // 선택한 타일의 블럭 종류 변경
        if (Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Alpha2)
         || Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Alpha4)
         || Input.GetKeyUp(KeyCode.Alpha5) || Input.GetKeyUp(KeyCode.Alpha6)
         || Input.GetKeyUp(KeyCode.Alpha7))
        {
            POINT _DebugScale;
            // __ByBomb gives the selected cell. Alpha1 has no branch of its own, so it falls to
            // the eG5_Block_1 default. Alpha7 sets Lightning here and also gets the ice layer from
            // the next block.
            if (G5_MouseMgr.__ByBomb(out _DebugScale))
            {
                enum_G5_Block _Set = enum_G5_Block.eG5_Block_1;
                if (Input.GetKeyUp(KeyCode.Alpha2))
                {
                    _Set = enum_G5_Block.eG5_Block_2;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha3))
                {
                    _Set = enum_G5_Block.eG5_Block_3;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha4))
                {
                    _Set = enum_G5_Block.eG5_Block_4;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha5))
                {
                    _Set = enum_G5_Block.eG5_Block_5;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha6))
                {
                    _Set = enum_G5_Block.eG5_Block_6;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha7))
                {
                    _Set = enum_G5_Block.eG5_Block_Lightning;
                }
                // The board array is indexed [height, width]. The data is set first and the visual
                // block is changed to match.
                G5_BlockMgr.m_GameLib.m_Board[_DebugScale.m_Height, _DebugScale.m_Width].m_eBlock = _Set;
                G5_BlockMgr.Change_Block(_DebugScale, _Set);
            }
        }

        // 얼음 레이어 설정
        if (Input.GetKeyUp(KeyCode.Alpha7))
        {
            POINT _DebugScale;

            if (G5_MouseMgr.__ByBomb(out _DebugScale))
            {
                G5_BlockMgr.m_GameLib.m_Board[_DebugScale.m_Height, _DebugScale.m_Width].m_eLayer = enum_G5_Layer.eG5_Layer_Ice;
            }
        }

        // 타일의 블럭 종류를 다음 것으로 변경
        if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            POINT _DebugScale;

            if (G5_MouseMgr.__ByBomb(out _DebugScale))
            {
                enum_G5_Block _Current = G5_BlockMgr.m_GameLib.m_Board[_DebugScale.m_Height, _DebugScale.m_Width].m_eBlock;

                // Steps to the next value in enum order, skips eG5_Block_None, and wraps to
                // eG5_Block_1 at or past eG5_Block_Item_Attribute.
                enum_G5_Block _eNextBlock = ++_Current;
                if (_eNextBlock == enum_G5_Block.eG5_Block_None)
                    _eNextBlock++;
                if (_eNextBlock >= enum_G5_Block.eG5_Block_Item_Attribute)
                    _eNextBlock = enum_G5_Block.eG5_Block_1;
                G5_BlockMgr.m_GameLib.m_Board[_DebugScale.m_Height, _DebugScale.m_Width].m_eBlock = _eNextBlock;
                G5_BlockMgr.Change_Block(_DebugScale, _eNextBlock);

            }
        }

        // 폭탄 아이템 사용 변환 (번개)
        if (Input.GetKeyUp(KeyCode.Alpha9))
        {
            POINT _DebugScale;
            if (G5_MouseMgr.__ByBomb(out _DebugScale))
            {
                enum_G5_Block _Set = enum_G5_Block.eG5_Block_Lightning;
                G5_BlockMgr.m_GameLib.m_Board[_DebugScale.m_Height, _DebugScale.m_Width].m_eBlock = _Set;
                G5_BlockMgr.Change_Block(_DebugScale, _Set);
            }
        }

        {  // 디버그 폭탄 코드로 폭파
            if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                POINT _ptScale;
                if (G5_MouseMgr.__ByBomb(out _ptScale))
                {
                    // A nonzero item code makes PushCommand_Bombing look up the sort in the item
                    // data, so the eG5_Block_None argument is not used.
                    PushCommand_Bombing(_ptScale.m_Width, _ptScale.m_Height, 40500000 + ST<Util>.inst().DebugingBombCode, enum_G5_Block.eG5_Block_None);
                }
            }
        }
    }

    /// <summary>
    /// Pausing closes any open guide, flags the command list, and sets Time.timeScale to 0, which
    /// stops every deltaTime-based countdown. Resuming clears the flag and sets the scale back to
    /// 1. Both paths work while the list is null.
    /// </summary>
    public void OnPause(bool _Pause)
    {
        if (_Pause)
        {
            if (m_pCommandList != null)
            {
                CloseGuidePage();
                m_pCommandList.m_IsPauseUpdate = true;
            }
            Time.timeScale = 0;
        }
        else
        {
            if (m_pCommandList != null)
            {
                m_pCommandList.m_IsPauseUpdate = false;
            }
            Time.timeScale = 1;
        }
    }

    // 폭탄 보드로 입력받기 ( 이건 클릭할 때 쓰임 - 격발아이템 광선, 라인, 폭탄, 무지개 )
    protected void PushCommand_Bombing(int _width, int _height, int _ItemCode, enum_G5_Block _SortOfPickedBlock)
    {
        // 실제 폭파 클래스에 연결
        G5_Bomb_Attribute _Temp = new G5_Bomb_Attribute();
        // Takes the target cell and bomb ID. Item code 0 uses the picked block's sort; any other
        // code looks up ItemSort in the item data. A drop-and-regenerate pass always follows the
        // bombing.
        _Temp._TargetScale_Height = _height;
        _Temp._TargetScale_Width = _width;
        _Temp._BombID = _ItemCode;
        if(_ItemCode == 0) // 기본 선택타입 광선, 라인, 폭탄, 무지개
        {
            _Temp._Sort = _SortOfPickedBlock;
        }
        else
        {
            _Temp._Sort = DataManager.GetGameItemData((uint)_ItemCode).ItemSort;
        }
        m_pCommandList.pushClass(new Command_BlocksBombing(_Temp));
        m_pCommandList.pushClass(new Command_BlocksDragDownAndRegening(ref m_pCommandList, false));
    }

    // TimeUp 커맨드
    public void PushCommand_TimeUp()
    {
        // Pushes without enabling pushing first, so it relies on pushing being open already (as it
        // is in Play after Ready). Pushing is then closed.
        m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.TimeUp, 0));
        m_pCommandList.m_EnablePush = false;
    }

    public void PushCommand_Mixing()
    {
        // Mixing is passed entirely to the UI's mix handler.
        G5_GameUI.OnMixDown();
    }

    /// <summary>
    /// Multiplayer only. The side with fewer remaining blocks is ahead. Example: own 12 and enemy 9
    /// while m_Was1st is true switches to the rank2 effect. A tie keeps the current effect.
    /// </summary>
    public void UpdateRankingEffect()
    {
        if (GlobalMyInfo.m_CurrentMode != Constants.eGameMode.Multi)
        {
            return;
        }
        uint EnemyInfo = GlobalMyInfo.m_CountOfRemainBlock[1];
        uint mineInfo = GlobalMyInfo.m_CountOfRemainBlock[0];
        if (m_Was1st)
        {
            if (mineInfo > EnemyInfo)
            {
                m_Was1st = false;
                G5_OneLobby.inst.DestroyObj_Immediately("g5_multi_rank1(Clone)");
                G5_OneLobby.inst.DestroyObj_Immediately("g5_multi_rank2(Clone)");
                ST<InstantPrefabMgr>.inst().push("effect_prefab/g5_multi_rank2");
            }
        }
        else
        {
            if (mineInfo < EnemyInfo)
            {
                m_Was1st = true;
                G5_OneLobby.inst.DestroyObj_Immediately("g5_multi_rank1(Clone)");
                G5_OneLobby.inst.DestroyObj_Immediately("g5_multi_rank2(Clone)");
                ST<InstantPrefabMgr>.inst().push("effect_prefab/g5_multi_rank1");
            }
        }
    }

    virtual public void __Debug_ClearStage()
    {
        // In multiplayer mode it sends an 8×10 map with every cell 0 and zero combo, hint and mix
        // counts, so the server sees no remaining cells. In single player it queues Clear.
        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
        {
            byte[,] vMapDataToServer = new byte[8, 10];
            for (int i = 0; i < 8; ++i)
            {
                for (int j = 0; j < 10; ++j)
                {
                    byte pValue = 0;
                    vMapDataToServer[i, j] = pValue;
                }
            }
            ST<G5_NetMgr>.inst().SendREQ_GAME_INFO(ref vMapDataToServer, 0, 0, 0);
        }
        else
        {
            PushCommand_Clear();
        }
    }

    public void PushCommand_Clear ()
    {
        // Opens pushing only for this command, then closes it, so later input cannot queue work
        // after the clear.
        m_pCommandList.m_EnablePush = true;
        m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.Clear, 0f));
        m_pCommandList.m_EnablePush = false;
    }

    public void SendREQ_GAME_INFO_Current()
    {
        // Builds the same [y, x] grid as the minimap. Combo, hint and mix counts come from
        // G5_OneLobby.inst.m_GameMain, not from this instance's fields.
        byte[,] vMapDataToServer = new byte[8, 10];
        for (int y = 0; y < 8; ++y)
        {
            for (int x = 0; x < 10; ++x)
            {
                G5_Board _Board = G5_BlockMgr.m_GameLib.GetBoard(x, y);
                byte state = 1;
                if (_Board == null)
                    state = 0;
                else if (_Board.m_eBoard == enum_G5_Board.eG5_Board_Use || _Board.m_eBoard == enum_G5_Board.eG5_Board_None)
                    state = 0;
                vMapDataToServer[y, x] = state;
            }
        }
        ST<G5_NetMgr>.inst().SendREQ_GAME_INFO(ref vMapDataToServer, G5_OneLobby.inst.m_GameMain.m_MaxComboCount, G5_OneLobby.inst.m_GameMain.m_UsedHintCount, G5_OneLobby.inst.m_GameMain.m_UsedMixCount);
    }
}
