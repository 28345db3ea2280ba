/*
 * Drives the in-game HUD for a block puzzle: the countdown timer and its bar, the bomb, mix and
 * hint item buttons and counters, the no-move dialog, the time-up/continue dialog, and the
 * mode-specific minimap labels. Everything is static: Initialize finds scene objects by name and
 * resets state, then Update is expected every frame, with Update_GatherNoMove and
 * Update_CheckReceiveContinue polled alongside it. Game logic reaches back into play through the
 * shared CommandList passed to SetCommandList, pushing mixing and state-change commands.
 * Equipped-item flags are copied from GlobalMyInfo and re-applied to counts and buttons by
 * ApplyEquipItemUI after every reset.
 */
using UnityEngine;
using System.Collections.Generic;


public static class G5_GameUI {

    //------------- Continue 관련 -------------
    const int m_ContinueTime = 90;

    /// <summary>
    /// Text on the no-move dialog; Update rewrites it each frame while the dialog is up, choosing
    /// the name or the description string by whether any mix is left.
    /// </summary>
    static SpriteText mNoMoveDesc;

    //. 컨티뉴정보
    static float m_WaitingTime_ReceiveContinue;	
    static bool m_IsWaitReceiveContinue;		//. rcv 패킷 기다리는 중인가?

    /// <summary>
    /// Shared command queue set by SetCommandList; OnTimerEnd, OnMixDown, OnNoMoveFinish and
    /// Continue_Game push into it, so it must be set before any of them run.
    /// </summary>
    static CommandList m_pCommandList;

    //------ No_Move
    public static bool m_IsNoMoving = false;//. No_Move 세팅되어있냐?
    /// <summary>
    /// Seconds the no-move dialog has been up; filled toward m_NoMoveDelayTime_Max, after which
    /// mixing is forced.
    /// </summary>
    static float m_NoMoveDelayTime;
    static float m_NoMoveDelayTime_Max;
    //----------------
    static float m_Timer;
    static float m_Timer_Max;
    /// <summary>
    /// Extra seconds won in Adventure mode when a time decrease drives m_Timer below 0; UpdateTimer
    /// spends this before m_Timer starts growing again.
    /// </summary>
    static float m_Timer_AddBonus;
    /// <summary>
    /// Largest m_Timer_Max reached in Nonstop mode, where time decreases extend the limit instead
    /// of giving bonus time.
    /// </summary>
    static float m_Timer_Max_Record;
    /// <summary>
    /// Queue of time-decrease effects; only the head entry runs, each for one second of elapsed
    /// time, and while any entry is queued the normal timer advance is paused.
    /// </summary>
    static List<DecreaseTimeData> m_DecreaseTimeList;
    static bool m_Enable_Timer;
    static int m_nCurItemCount = 0;
    static int m_nMaxItemCount = 0;
    static uint m_uItemCode = 0;
    /// <summary>
    /// Whether the bomb item is armed; toggled by OnItemDown and cleared by every SetItemCount.
    /// </summary>
    static bool m_bItemSelected = false;
    static int m_nMixCount_Cur;
    static int m_nMixCount_Max;

    static int m_nHintCount_Cur;
    static int m_nHintCount_Max;

    // ui refs
    static UIButton m_btnMix;
    static UIButton m_btnHint;
    static UIButton m_btnLoadingForClear;
    static UIButton m_btnContinue;
    static UIButton m_btnNoMove;
    static UIProgressBar m_barNoMove;
    static UIButton m_btnTimeUp;
    static UIProgressBar m_barTimer;
    static UnityEngine.GameObject m_Notice_Online;
    static UnityEngine.GameObject m_Notice_Offline;

    //------- 아이템 관련(폭탄버튼) ------------------
    static uint m_nGaugeItemCode;
    /// <summary>
    /// Bell gauge maximum; 0 makes the gauge setters return early so no division by zero reaches
    /// the bars.
    /// </summary>
    static int m_nMaxGauge;
    static int m_nCurGauge = 0;

    /// <summary>
    /// Equipped-item flags, reset and then copied from GlobalMyInfo on Initialize; ApplyEquipItemUI
    /// reads them to swap buttons and override counts.
    /// </summary>
    public static bool m_RareGoldenBell = false;
    public static bool m_TimeUp = false;
    public static bool m_RareBlockSet = false;
    public static bool m_BettingUpgrade = false;
    public static bool m_InfiniteMixHint = false;
    public static bool m_MysteryBomb = false;
    public static uint m_BlockSetNum = 0;

    /// <summary>
    /// Parent object of the item buttons; replaced by the scene object found in Initialize and
    /// handed out by GetBtnItemParent.
    /// </summary>
    static UnityEngine.GameObject m_btnItemParent = new UnityEngine.GameObject();

    /// <summary>
    /// Index 0 is the normal bomb widget and index 1 the rare one, shown in place of index 0 by
    /// BombButtonChange; in the count texts index 0 holds "/max" and index 1 the current number.
    /// </summary>
    static UIButton[] m_btnBomb = new UIButton[2];
    static UIProgressBar[] m_barBombGauge = new UIProgressBar[2];
    static SpriteText[] m_txtBombCount = new SpriteText[2];
    static SpriteText[] m_txtMixCount = new SpriteText[2];
    static SpriteText[] m_txtHintCount = new SpriteText[2];

    public static UnityEngine.GameObject GetBtnItemParent() {
        return m_btnItemParent;
    }
    //13.09.27 장착한 아이템 능력치 리셋
    static void Initialize_EquipItemEffect() {
        // Clears every equipped-item flag so values from a previous session never leak into the
        // next one.
        m_RareGoldenBell = false;
        m_TimeUp = false;
        m_RareBlockSet = false;
        m_BettingUpgrade = false;
        m_InfiniteMixHint = false;
        m_MysteryBomb = false;
        m_BlockSetNum = 0;
    }

    //13.09.27 장착한 아이템 능력치 글로벌 세이브 데이터에서 가져오기
    static void Refresh_EquipItemEffect_byGlobal() {
        // Pulls the flags from the global save; Initialize calls this right after the reset, so
        // the global values are what remain.
        m_RareGoldenBell = GlobalMyInfo.m_RareGoldenBell;
        m_TimeUp = GlobalMyInfo.m_TimeUp;
        m_RareBlockSet = GlobalMyInfo.m_RareBlockSet;
        m_BettingUpgrade = GlobalMyInfo.m_BettingUpgrade;
        m_InfiniteMixHint = GlobalMyInfo.m_InfiniteMixHint;
        m_MysteryBomb = GlobalMyInfo.m_MysteryBomb;
        m_BlockSetNum = GlobalMyInfo.m_BlockSetNum;
    }

    //----------- 미니맵 -----------------------------
    static G5_Minimap m_Minimap = null;
    /// <summary>
    /// When false, no minimap is created, Release skips it and SetMinimapState does nothing.
    /// </summary>
    static bool ShowMiniMap = false;	//! 미니맵 보일것인가?

    //Grade Bar 상의 별 4개
    static PackedSprite[] m_sprStarGrade = new PackedSprite[4];

    /// <summary>
    /// Left-block label, looked up in both Adventure and Multi modes; SetRemainCount skips it when
    /// it was not found.
    /// </summary>
    static SpriteText m_txtLeftBlock;
    static SpriteText m_txtLeftBlock_Enemy;	//13.02.05 대전모드-[적 남은 블록 수]

    static SpriteText m_txtPresentMeter_DG;	//12.11.26 던전 모드 : 현재 미터 수
    static SpriteText m_txtPresentMeter2_DG;	//스테이지 누적 거리까지 더한 미터 수
    static SpriteText m_txtMaxMeter_DG;		//12.11.26 던전 모드 : 최대 미터 수

    //13.02.28 Leftime 용
    static Vector3 m_vLeftTimeStart;	//시간출력 시작시의 포지션
    /// <summary>
    /// Offset from the time bar's start to its end position; the background and the grade stars are
    /// placed at start + fraction * this offset.
    /// </summary>
    static Vector3 m_vLeftTimeDist;		//시작~종료시의 포지션 거리
    static Vector3 m_vCurLeftTimePos;	//출력 시간 별로 다른 포지션 삽입용

    static PackedSprite m_sprLeftTimeBack;//시간출력 배경용 스프라이트
    static SpriteText m_txtLeftTime;		//실질 시간이 출력될 스프라이트
    /// <summary>
    /// Number of grade stars currently lit on the time bar; UpdateTimer moves it up or down by at
    /// most one per loop each frame.
    /// </summary>
    static int mPrevLeftStar = 0;

    //--------------------------------------------------------------------
    public static void Initialize( uint uItemCode 
        , int nMaxMixCount 
        , int nMaxHintCount
        , int nMaxItemGauge
        , int nNoMoveTime ) 
    {
        // Reset comes first so that the refresh leaves exactly the global flags, which
        // ApplyEquipItemUI at the end of this method then uses.
        Initialize_EquipItemEffect();	//13.09.27 - 장착한 아이템 능력치 리셋
        Refresh_EquipItemEffect_byGlobal();	//13.09.27 글로벌 셋을 바탕으로 리셋후 장착한 아이템 능력치 새로고침

        //---------- Continue --------------
        m_IsWaitReceiveContinue = false;
        //----------------------------------
        m_IsNoMoving = false;

        // All timer values start at zero and the timer stays off until EnableTimer or
        // AddDecreaseTime turns it on; InitRemainTime_Max must set the limit before the timer
        // runs.
        float Empty = 0.0f;
        m_Timer_AddBonus = Empty;

        m_Timer_Max_Record = Empty;
        m_Timer_Max = Empty;
        m_Timer = Empty;
        m_Enable_Timer = false;

        // A fresh list drops any time decreases still queued from the previous game.
        m_DecreaseTimeList = new List<DecreaseTimeData>();

        // The root is activated first, since GameObject.Find only returns active objects and every
        // lookup below depends on its children being found.
        GameObject GameUI = GameObject.Find( "G5_play" );
        GameUI.SetActiveRecursively(true);

        G5_WarningMgr.init();
        G5_SelectMgr.init();

        // Each lookup below assumes the named object exists; a missing one makes GetComponent
        // throw on a null reference.
        m_btnMix = GameObject.Find("G5_play_ui_bt_minimap_mix").GetComponent< UIButton >();
        m_txtMixCount[0] = GameObject.Find( "G5_play_ui_bt_minimap_mixNum_0" ).GetComponent< SpriteText >();
        m_txtMixCount[1] = GameObject.Find( "G5_play_ui_bt_minimap_mixNum_1" ).GetComponent< SpriteText >();

        mNoMoveDesc			= GameObject.Find( "G5_play_ui_txt_nomove" ).GetComponent< SpriteText >();

        m_btnItemParent = GameObject.Find( "G5_play_ui_bt_minimap_item" );

        //. 시간광고결과 on off 오브젝트
        m_Notice_Online     = GameObject.Find( "G5_timeup_ui_cash" );
        m_Notice_Offline    = GameObject.Find( "G5_timeup_ui_offline" );

        // Both bomb variants are kept; BombButtonChange later decides which one is visible.
        m_btnBomb[0] = GameObject.Find( "G5_play_ui_bt_minimap_item0" ).GetComponent< UIButton >();
        m_btnBomb[1] = GameObject.Find( "G5_play_ui_bt_minimap_item1" ).GetComponent< UIButton >();

        m_barBombGauge[0] = GameObject.Find( "G5_play_ui_prog_minimap_item0" ).GetComponent< UIProgressBar >();
        m_barBombGauge[1] = GameObject.Find( "G5_play_ui_prog_minimap_item1" ).GetComponent< UIProgressBar >();

        m_txtBombCount[0] = GameObject.Find( "G5_play_ui_bt_minimap_itemNum_0" ).GetComponent< SpriteText >();
        m_txtBombCount[1] = GameObject.Find( "G5_play_ui_bt_minimap_itemNum_1" ).GetComponent< SpriteText >();

        m_btnHint = GameObject.Find( "G5_play_ui_bt_minimap_hint" ).GetComponent< UIButton >();
        m_txtHintCount[0] = GameObject.Find( "G5_play_ui_bt_minimap_hintNum_0" ).GetComponent< SpriteText >();
        m_txtHintCount[1] = GameObject.Find( "G5_play_ui_bt_minimap_hintNum_1" ).GetComponent< SpriteText >();

        m_barNoMove = GameObject.Find( "G5_play_ui_prog_nomove_prog" ).GetComponent< UIProgressBar >();
        m_btnNoMove = GameObject.Find( "G5_play_ui_dia_nomove" ).GetComponent< UIButton >();
        m_btnLoadingForClear = GameObject.Find( "G5_play_ui_dia_gameclear" ).GetComponent< UIButton >();          

        m_btnContinue = GameObject.Find( "G5_adv_play_ui_bt_timeup_Play").GetComponent< UIButton >();
        // Continue starts enabled; ShowTimeUp may disable it again when offline.
        m_btnContinue.SetControlState( UIButton.CONTROL_STATE.NORMAL );

        //13.02.19 LeftTime용
        m_vCurLeftTimePos = m_vLeftTimeStart = GameObject.Find("G5_play_ui_sta_start").transform.localPosition;
        m_vLeftTimeDist = GameObject.Find("G5_play_ui_sta_end").transform.localPosition - m_vLeftTimeStart;
        m_sprLeftTimeBack = GameObject.Find("G5_play_ui_sta_timebar").GetComponent<PackedSprite>();
        m_txtLeftTime = GameObject.Find("G5_play_ui_txt_timebar").GetComponent<SpriteText>();

        m_btnTimeUp = GameObject.Find( "G5_play_ui_dia_timeup" ).GetComponent< UIButton >();

        // Pause is initialized and then disabled below, after the dialogs it covers are hidden.
        G5_Pause.Initiailze();
        // The rare bomb button is hidden by default and only shown again if ApplyEquipItemUI finds
        // the rare flag set.
        m_btnBomb[1].gameObject.SetActiveRecursively( false );
        m_btnNoMove.gameObject.SetActiveRecursively( false );
        m_btnLoadingForClear.gameObject.SetActiveRecursively( false );
        m_barTimer = GameObject.Find( "G5_play_ui_prog_minimap_time" ).GetComponent< UIProgressBar >();
        // The background starts at the start marker, matching an elapsed time of 0.
        m_sprLeftTimeBack.transform.localPosition = m_vCurLeftTimePos;	//12.02.19 타임바 오른쪽 시작위치로 옮김
        m_btnTimeUp.gameObject.SetActiveRecursively(false);
        G5_Pause.Enable( false );

        //-----------------미니맵-----------
        m_Minimap = null;
        // Each mode looks up its own labels and hides the other modes' minimap panels; a mode
        // outside these three changes no panel.
        if( GlobalMyInfo.m_CurrentMode	== Constants.eGameMode.Adventure ){
            m_txtLeftBlock	= GameObject.Find( "G5_adv_play_ui_sta_minimap_clearBlock").GetComponent< SpriteText >();
            //second mode ui (off)
            GameObject.Find( "G5_play_ui_minimap_dun" ).SetActiveRecursively(false);
            GameObject.Find( "G5_play_ui_minimap_multi" ).SetActiveRecursively(false);
        }
        else if( GlobalMyInfo.m_CurrentMode	== Constants.eGameMode.Nonstop ){
            m_txtPresentMeter_DG	= GameObject.Find( "G5_adv_play_ui_sta_minimap_score").GetComponent< SpriteText >();
            m_txtPresentMeter2_DG	= GameObject.Find( "G5_play_ui_minimap_dun_M_txt").GetComponent< SpriteText >();
            m_txtMaxMeter_DG		= GameObject.Find( "G5_adv_play_ui_sta_minimap_maxScore").GetComponent< SpriteText >();
            //second mode ui (off)
            GameObject.Find( "G5_play_ui_minimap_adv" ).SetActiveRecursively(false);
            GameObject.Find( "G5_play_ui_minimap_multi" ).SetActiveRecursively(false);
        }
        else if(GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi )
        {
            //13.02.05 대전모드 - 내 남은 블록수/적 남은 블록수
            m_txtLeftBlock = GameObject.Find("G5_play_ui_sta_minimap_myBlock_multi").GetComponent< SpriteText >();
            m_txtLeftBlock_Enemy = GameObject.Find("G5_play_ui_sta_minimap_youBlock_multi").GetComponent< SpriteText >();
            //second mode ui (off)
            GameObject.Find( "G5_play_ui_minimap_adv" ).SetActiveRecursively(false);
            GameObject.Find( "G5_play_ui_minimap_dun" ).SetActiveRecursively(false);
            // The minimap exists only in Multi mode with ShowMiniMap on, so every other use of it
            // is guarded by that flag.
            if( ShowMiniMap ){
                m_Minimap = new G5_Minimap();
                m_Minimap.Init( 10, 8, 0.1875019f );
            }
        }

        //-------------------------------
        m_uItemCode = uItemCode;
        // Current and maximum values both start at the given totals; ApplyEquipItemUI below may
        // replace them when infinite mix/hint is equipped.
        SetMixNum( nMaxMixCount );
        SetMixNum_Max( nMaxMixCount );
        SetHintNum( nMaxHintCount );
        SetHintNum_Max( nMaxHintCount );

        // The maximum must be set before SetItemGauge, which returns without effect while the
        // maximum is 0.
        m_nMaxGauge = nMaxItemGauge;
        SetItemGauge( 0 );

        // Seconds the no-move dialog stays up before mixing is forced.
        m_NoMoveDelayTime_Max = nNoMoveTime;

        //13.09.27 레어 폭탄 아이템에 대한 처리
        if( m_barBombGauge[1] != null ){
            m_barBombGauge[1].gameObject.SetActiveRecursively( false );
        }

        // Needs m_vLeftTimeStart and m_vLeftTimeDist from above, since the star positions are
        // derived from them.
        SetGradeStars();//등급바 별 설정

        ApplyEquipItemUI(); //13.09.27 - 장착한 아이템에 대한 처리

        // No star is lit at the start, matching the first UpdateTimer pass where the background
        // sits at the start marker.
        mPrevLeftStar = 0;	//13.09.27 - 타임바 고급미터 초기화
    }

    public static void Release() {
        // Drops any loading overlay that may still be showing, then tears down the minimap and
        // hides the timer bar.
        Loading_Img.OffAll(14);

        if( ShowMiniMap && m_Minimap != null ){
            m_Minimap.Release();
            m_Minimap = null;
        }
        if( m_barTimer != null ) {m_barTimer.gameObject.SetActiveRecursively(false);}
    }

    // . 지금 3초동안 기다리는 중이냐?
    public static void Update_CheckReceiveContinue() {
        // Only runs between the Play press that sent the request and a reply or timeout.
        if( m_IsWaitReceiveContinue == false ) { return; }

        m_WaitingTime_ReceiveContinue -= Time.deltaTime;
        // After 3 seconds with no reply the wait ends and a connection-failure popup is shown; its
        // close callback restores the continue button and loading state.
        if( m_WaitingTime_ReceiveContinue <= 0.0f ) {
            m_WaitingTime_ReceiveContinue = 0.0f;
            m_IsWaitReceiveContinue = false;

            //. 실패. 시간이 지나도 연결 실패시.
            GlobalPopup.Popup( 70000200, ePopupStyle._JustClose, 3.3f, OnClosePopup );
        }
    }

    //--------------------------------------------------------------------
    public static void Update() {
        // While the no-move dialog is up, the text and bar frame reflect whether a mix is still
        // available: with 0 mixes left the name string and frame 0 are shown, otherwise the
        // description and frame 1.
        if( m_IsNoMoving ) {
            int msgID = 70000245;
            if(m_nMixCount_Cur == 0) {
                mNoMoveDesc.Text = StringMgr.GetName(msgID);
            }
            else {
                mNoMoveDesc.Text = StringMgr.GetDesc(msgID);
            }
            m_barNoMove.SetCurFrame(m_nMixCount_Cur == 0 ? 0 : 1);
        }

        // Normal per-frame advance; the false flag means nothing happens unless the timer is
        // enabled.
        UpdateTimer( Time.deltaTime, false );
    }

    //--------------------------------------------------------------------
    public static void	InitRemainTime_Max( int _second ) {
        // Sets only the limit; elapsed time is left as is, so callers reset m_Timer themselves as
        // Continue_Game does.
        m_Timer_Max = (float)_second;

        if( GlobalMyInfo.m_CurrentMode	== Constants.eGameMode.Nonstop ){
            // Nonstop mode tracks how far time decreases raise the limit, so the record restarts
            // at 0 with each new limit.
            m_Timer_Max_Record = 0.0f;
        }
    }

    //--------------------------------------------------------------------
    public static void		EnableTimer( bool _Enable ) {
        m_Enable_Timer = _Enable;
    }
    //--------------------------------------------------------------------
    public static bool		IsEnableTimer() {
        return	m_Enable_Timer;
    }
    //--------------------------------------------------------------------
    public static void		UpdateTimer( float deltaTime, bool _ForceUpdate ) {
        // The force flag lets a caller advance the timer even while it is disabled.
        if( _ForceUpdate == false && m_Enable_Timer == false ) { return; }

        // Queued decreases are applied first; while any remain, the plain advance below is
        // skipped, so a decrease also freezes the clock for its one second.
        IncreaseTime( deltaTime );

        // Bonus time is consumed before elapsed time grows, e.g. with 2 bonus seconds the next 2
        // seconds of frames reduce the bonus while m_Timer stays put.
        if( m_DecreaseTimeList.Count == 0 ){
            if( m_Timer_AddBonus > 0.0f ){
                m_Timer_AddBonus -= deltaTime;
            }
            else{
                m_Timer += deltaTime;
            }
        }

        //-------------------------------------------------
        if( m_Timer >= m_Timer_Max ) {
            m_Timer = m_Timer_Max;
            m_Enable_Timer = false;
            OnTimerEnd();
        }

        m_barTimer.Value = m_Timer / m_Timer_Max;

        // Left time rounds down to whole seconds, e.g. limit 90, bonus 0, elapsed 30.4 gives 59,
        // shown as "0:59"; 125 would show as "2:05".
        int _LeftTime = (int)(m_Timer_Max + m_Timer_AddBonus - m_Timer);

        float	_fPercent = (m_Timer / m_Timer_Max);
        //13.02.19 타임바 펴지는것과 연계하여 타임바 백그라운드의 포지션 이동시킴.
        m_vCurLeftTimePos.x = m_vLeftTimeStart.x + _fPercent * m_vLeftTimeDist.x;
        m_vCurLeftTimePos.y = m_vLeftTimeStart.y + _fPercent * m_vLeftTimeDist.y;
        m_sprLeftTimeBack.transform.localPosition = m_vCurLeftTimePos;

        //13.02.18 타이머 텍스트 갱신
        m_txtLeftTime.Text = string.Format( "{0:0}:{1:00}", _LeftTime/60, _LeftTime%60  );

        //13.09.24 타임바 고급미터 표출
        if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure ){
            // For the lit stars, the first one whose y lies below the background's current y is
            // turned off and the lit count drops by one; break limits this to one star per frame.
            for( int i=0; i < mPrevLeftStar; i++ ){
                //타임바 고급미터 간의 y거리 차이를 이용해서 별 축소(현재 미터가 윗 등급으로 옮겨가는 경우)
                if( m_sprLeftTimeBack.transform.localPosition.y > m_sprStarGrade[i].transform.localPosition.y ){
                    mPrevLeftStar--;
                    if( mPrevLeftStar < 0 ){
                        mPrevLeftStar = 0;
                    }
                    m_sprStarGrade[i].SetCurFrame(0);
                    break;
                }
            }

            // For the stars not yet lit, the first one whose y lies above the background's y is
            // lit, the count rises by one and a sound plays if sound is on; again at most one per
            // frame.
            for( int i=mPrevLeftStar; i < 4; i++ ){
                //타임바 고급미터 간의 y거리 차이를 이용해서 별 확대(현재 미터가 아래 등급으로 옮겨가는 경우)
                if( m_sprLeftTimeBack.transform.localPosition.y < m_sprStarGrade[i].transform.localPosition.y ){
                    mPrevLeftStar++;
                    m_sprStarGrade[i].SetCurFrame(1);
                    if( GlobalMyInfo.mSoundOn ){
                        ST<InstantPrefabMgr>.inst().push( "sound/g5_se_starttime" );
                    }
                    break;
                }
            }
        }
    }
    //--------------------------------------------------------------------
    static void	IncreaseTime( float deltaTime ) {
        // Only the head entry applies: over its one second, elapsed time falls by DecreaseTime per
        // second, e.g. DecreaseTime 5 from m_Timer 2 ends near -3 before the clamp below.
        if( m_DecreaseTimeList.Count > 0 ) {
            m_DecreaseTimeList[0].ElapsedTime += deltaTime;
            m_Timer -= deltaTime * m_DecreaseTimeList[0].DecreaseTime;

            if( m_Timer < 0.0f ) {
                // Adventure moves the overshoot into bonus time and Nonstop raises the limit by
                // it, clamping m_Timer to 0 in both; in any other mode m_Timer is left as it is.
                if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure ) {
                    m_Timer_AddBonus += -m_Timer;
                    m_Timer = 0.0f;
                }
                else if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop ) {
                    m_Timer_Max += -m_Timer;
                    m_Timer = 0.0f;

                    if( m_Timer_Max_Record < m_Timer_Max ) {
                        m_Timer_Max_Record = m_Timer_Max;
                    }
                }
            }

            // An entry is removed after one second of its own elapsed time, letting the next
            // queued entry start on the following frame.
            if( m_DecreaseTimeList[0].ElapsedTime >= 1.0f ) {
                m_DecreaseTimeList.RemoveAt( 0 );
            }
        }
    }
    /// <summary>
    /// Same formula UpdateTimer displays, truncated to whole seconds.
    /// </summary>
    public static int GetLeftTime() {
        return (int)(m_Timer_Max + m_Timer_AddBonus - m_Timer);
    }
    //-------------------------------------
    public static void	OnTimerEnd() {
        // Hints and camera are stopped before the round ends; Multi defers to the keep-alive
        // check, while other modes queue the TimeUp state after 1 second and block further command
        // pushes until Continue_Game re-opens them.
        G5_HintMgr.stop();
        G5_PlayCamera.M_Enable = false;

        if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi ){
            KeepAliver.Check_n_Kick();
        }else{
            m_pCommandList.pushClass( new Command_ChangeGameState( GameStateMgr.eState.TimeUp, 1.0f));
            m_pCommandList.m_EnablePush = false;
        }
    }

    public static bool	IsTimerEnd() {
        // True once elapsed time has reached the limit, which UpdateTimer clamps to exactly
        // m_Timer_Max.
        if( m_Timer >= m_Timer_Max ) {
            return true;
        }else {
            return false;
        }
    }


    /// <summary>
    /// Resets elapsed time, the bar and, in Adventure, every grade star, then redraws the left-time
    /// text from the current limit and bonus.
    /// </summary>
    public static void	InitTimer_For_Replay() {
        m_barTimer.Value = 0.0f;
        m_Timer = 0.0f;

        //13.09.24 타임바 고급모드 처리
        if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure ){
            for( int i=0; i < 4; i++ ){
                m_sprStarGrade[i].SetCurFrame(0);
            }
            mPrevLeftStar = 0;
        }

        //13.02.27 남은시간 텍스트 0:00으로
        int _LeftTime = (int)(m_Timer_Max + m_Timer_AddBonus - m_Timer);
        m_txtLeftTime.Text = string.Format( "{0:0}:{1:00}", _LeftTime/60, _LeftTime%60  );
    }

    //-------------------------------------
    public static void	Continue_Game() {
        // Unpauses, re-opens the command queue closed by OnTimerEnd and returns the state machine
        // to Ready before rebuilding the round.
        if( G5_OneLobby.inst.m_GameMain != null ) {G5_OneLobby.inst.m_GameMain.OnPause( false );}

        m_pCommandList.m_EnablePush = true;
        GameStateMgr.SetState( GameStateMgr.eState.Ready );

        //------- 시간 관련 정보 재생성(계속하기전과 정보 동일)
        //---------------------------------------

        //--- 이전 라운드에서 타임아웃에서 계속하기 한 것이아니라, 끝에서부터 계속하기 한 것일 수 있는 상황을 고려
        uint _Second = DataManager.GetMapData( GlobalMyInfo.m_StageData.CurrentMapCode ).Ending_SecTime;
        InitRemainTime_Max( (int)_Second );
        m_Timer = 0.0f;

        m_btnTimeUp.gameObject.SetActiveRecursively( false );

        //---------로딩 제거 화면 호출---------------
        ST<G5_Score_Manager>.inst().M_IsContinueGame = true;

        //--- 폭탄 아이템 관련 리셋
        int _ItemCode = 40500000;
        ST<G5_BellManager>.inst().PopItem_All();
        for (int i = 0 ; i < ST<G5_BellManager>.inst().M_MaxItemCount ; ++i) {
            ST<G5_BellManager>.inst().PushItem(_ItemCode);
        }
        SetMaxItemCount(ST<G5_BellManager>.inst().M_MaxItemCount);
        //--- 힌트와 믹스횟수
        SetHintNum( m_nHintCount_Max);
        SetMixNum( m_nMixCount_Max);

        //-- 게이지바
        ST<G5_BellManager>.inst().M_CurrentBellGauge = 0;
        SetItemGauge( ST<G5_BellManager>.inst().M_CurrentBellGauge );

        ApplyEquipItemUI(); //13.09.27 재도전에 대한 장비아이템 능력치 업데이트

        // A mixing command reshuffles the board for the continued round.
        m_pCommandList.pushClass( new Command_BlocksMixing(ref m_pCommandList) );

        //13.09.24 타임바 고급미터 재시작에 대한 처리
        if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure ){
            for(int i=0; i < 4; i++){
                m_sprStarGrade[i].SetCurFrame(0);
            }
            mPrevLeftStar = 0;
        }

        // Clears the continue wait and the loading overlay exactly as a closed popup would.
        OnClosePopup( true );

        //-- 배경선택류 소멸
        G5_SelectMgr.init();
    }

    /// <summary>
    /// Play on the time-up dialog: not enough cash shows a popup; otherwise both network checks
    /// must pass before the continue request is sent and a 3-second wait starts for
    /// Update_CheckReceiveContinue to time out.
    /// </summary>
    public static void G5_adv_play_ui_bt_timeup_Play() {
        BalanceData _BalanceData = DataManager.GetBalanceData();
        if( GlobalMyInfo.m_nCash < _BalanceData.Continue_Cash ) {
            GlobalPopup.Popup( 70000021, ePopupStyle._JustClose, 3.3f, OnClosePopup );
        }else {
            bool IsPossible = true;
            if( ST<Util>.inst().Is_3G_or_WIFI() == false ) {
                IsPossible = false;
            }

            if( ST<G5_NetMgr>.inst().IsConnectGameServer() == false ) {
                IsPossible = false;
            }

            if( IsPossible == false ) {
                //. 연결 안 됨
                GlobalPopup.Popup( 70000200, ePopupStyle._JustClose, 3.3f, OnClosePopup );
            }else {
                //. 서버 체크
                m_IsWaitReceiveContinue = true;
                m_WaitingTime_ReceiveContinue = 3.0f;
                // The loading overlay stays until OnClosePopup turns all overlays off.
                Loading_Img.On_Unlimit(1);
                ST<G5_NetMgr>.inst().SendREQ_CONTINUE_GAME_INFO( _BalanceData.Continue_Cash );
            }
        }
    }
    public static void G5_adv_play_ui_bt_timeup_Stop() {
        // Stop on the time-up dialog: Adventure releases the game and loads the map lobby, while
        // other modes close the command queue and go to GameOver.
        if( G5_OneLobby.inst.m_GameMain != null ) {G5_OneLobby.inst.m_GameMain.OnPause( false );}

        m_btnTimeUp.gameObject.SetActiveRecursively( false );

        if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure ) {
            G5_OneLobby.inst.m_GameMain.Release( 9 );

            Loading_Img.On( new SetCurSceneAfterLoading( G5_OneLobby.inst.SetCurScene ), G5_OneLobby.E_LOBBY_TYPE.MAP );
        }else {
            m_pCommandList.m_EnablePush = false;
            GameStateMgr.SetState( GameStateMgr.eState.GameOver );
        }
    }


    public static void ShowTimeUp() {
        // Pauses the game and closes any no-move dialog so only the time-up dialog is active.
        if( G5_OneLobby.inst.m_GameMain != null ) {G5_OneLobby.inst.m_GameMain.OnPause( true );}

        SetNoMove( false );
        // Deactivating and then activating re-creates the dialog's state each time it is shown.
        m_btnTimeUp.gameObject.SetActiveRecursively( false );   //. 계속하기 재생성
        m_btnTimeUp.gameObject.SetActiveRecursively( true );	//. 계속하기

        bool _IsConnect = ST<G5_NetMgr>.inst().IsConnectGameServer();

        m_IsWaitReceiveContinue = false;
        if( _IsConnect ) {
            // Cycling through DISABLED before NORMAL resets the button state; offline it stays
            // disabled and the offline notice is shown instead.
            m_btnContinue.SetControlState( UIButton.CONTROL_STATE.DISABLED );
            m_btnContinue.SetControlState( UIButton.CONTROL_STATE.NORMAL );
            m_Notice_Online.SetActiveRecursively( true );
            m_Notice_Offline.SetActiveRecursively( false );
        }else {
            m_btnContinue.SetControlState( UIButton.CONTROL_STATE.DISABLED );
            m_Notice_Online.SetActiveRecursively( false );
            m_Notice_Offline.SetActiveRecursively( true );
        }

        // Warning and selection visuals are cleared so none remain over the dialog.
        G5_WarningMgr.Off();
        G5_SelectMgr.Off();
        G5_SelectMgr.Clear();
    }

    public static void AddDecreaseTime( float _DecreaseTime ) {
        // Each call queues one more second-long decrease and enables the timer so it gets applied
        // even if the clock was stopped.
        DecreaseTimeData _Data = new DecreaseTimeData( _DecreaseTime );
        m_DecreaseTimeList.Add( _Data );
        m_Enable_Timer = true;
    }

    public static float GetTimerMaxRecord() {
        return m_Timer_Max_Record;
    }

    public static float GetTimerMax() {
        return m_Timer_Max;
    }

    public static float GetTimer() {
        return m_Timer;
    }



    //-----------------------------------------------------
    //11.24 아이템 보상에 대한 개수 설정
    public static bool HasItem() {
        // Bomb availability is only whether the current count is non-zero.
        if( m_nCurItemCount == 0 )      { return false; }
        else                            { return true; }
    }
    //-----------------------------------------------------
    public static void SetMaxItemCount( int nCount )
    {
        // The total is shown as "/N" and the current count is filled to it, which also disarms any
        // selected item.
        m_nMaxItemCount = nCount;
        m_txtBombCount[0].Text = string.Format( "/{0}", nCount );

        SetItemCount( nCount );
    }

    //-------------------------------------------------------
    public static void SetItemCount( int nCount )
    {
        // Counts above the maximum are ignored, so the maximum must be set first; any accepted
        // change disarms the item.
        if( nCount > m_nMaxItemCount ){ return; }

        m_bItemSelected = false;
        m_nCurItemCount = nCount;
        m_txtBombCount[1].Text = string.Format( "{0}", nCount );
    }

    //------------------------------------------------------
    public static void EnableItemButtons( bool bEnable )
    {
        // Toggles bomb, mix and hint buttons together; each setter skips buttons that were never
        // found.
        EnableBombButton( bEnable );
        EnableMixButton( bEnable );
        EnableHintButton( bEnable );
    }
    //------------------------------------------------------
    public static void EnableBombButton( bool bEnable )
    {
        for( int i=0; i<2; ++i )
        {
            if( m_btnBomb[i] != null ) {m_btnBomb[i].controlIsEnabled = bEnable;}
        }
    }
    //-------------------------------------------------------
    public static void EnableMixButton( bool bEnable )
    {
        if( m_btnMix != null) {m_btnMix.controlIsEnabled = bEnable;}
    }
    //-------------------------------------------------------
    public static void EnableHintButton( bool bEnable )
    {
        if( m_btnHint != null) {m_btnHint.controlIsEnabled = bEnable;}
    }
    //------------------------------------------------------
    static void RefreshItemGauge()
    {
        // Both gauge variants get the same fraction, e.g. gauge 3 of 10 fills them to 0.3.
        if( m_nMaxGauge == 0)	{ return; }

        m_barBombGauge[0].Value = (float)m_nCurGauge / m_nMaxGauge;
        m_barBombGauge[1].Value = (float)m_nCurGauge / m_nMaxGauge;
    }

    //------------------------------------------------------
    public static void PushItem() {
        // Picks up one bomb; SetItemCount drops the pickup when the count is already at its
        // maximum.
        if( GlobalMyInfo.mSoundOn ){
            ST<InstantPrefabMgr>.inst().push( "sound/g5_sound_bombget" );
        }

        SetItemCount( m_nCurItemCount+1 );
    }

    //-------------------------------------------------------
    public static uint UseInstanceItem()
    {
        // Returns 0 when no bomb is left, otherwise the item code; the count itself is not changed
        // here.
        if( m_nCurItemCount == 0)	{ return 0; }

        return m_uItemCode;
    }
    //---------------------------------------------------------
    public static int GetSelectedItem() {
        // -1 means nothing usable is armed, either no bombs or not selected; 0 is the only
        // selected index.
        if( m_nCurItemCount == 0 ) {
            return -1;
        }

        if( m_bItemSelected == false){
            return -1;
        }

        return 0;
    }

    //---------------------------------------------------------
    public static void		RemoveItemSelection() {
        // Clears the board markers shown for an armed item along with the selection.
        ST<G5_RemainBoardMgr>.inst().DestroyAll();
        m_bItemSelected = false;
    }

    //---------------------------------------------------------
    public static uint	GetItem() {
        return m_uItemCode;
    }
    //-------------------------------------------------------
    public static void PopItem() {
        // Guards against a negative count; removing the last bomb leaves 0.
        if( m_nCurItemCount <= 0){return;}

        SetItemCount( m_nCurItemCount-1 );
    }

    public static void PopItem_All() {
        SetItemCount( 0 );
    }

    //-------------------------------------------------------
    public static void OnItemDown() {
        // Taps are ignored while time is stopped, such as during a pause.
        if( Time.timeScale == 0) {
            return;
        }

        if( m_nCurItemCount != 0 )
        {
            // Each tap toggles the selection and clears old markers; when armed, every board cell
            // from 0 to the global width and height gets a marker.
            m_bItemSelected = !m_bItemSelected;
            ST<G5_RemainBoardMgr>.inst().DestroyAll();

            if( m_bItemSelected )
            {
                for( int y=0; y<G5_Global.m_TotalCountHeight; ++y)
                {
                    for( int x=0; x<G5_Global.m_TotalCountWidth; ++x)
                    {
                        ST<G5_RemainBoardMgr>.inst().push( new POINT(x,y) );
                    }
                }
            }
        }else
        {
            //사운드를 출력하려면 pool에서 게임오브젝트를 가져와야 하는데, 씬에 존재하지 않는 오브젝트는 불러오지 못하므로~.
            //다른 오브젝트(m_btnBomb[0])를 복사한 오브젝트를 생성해서 던짐~.
            //..했지만 UIButton의 context 기능으로 소리재생. 씬 오브젝트 검색->복사본생성(클론)->소리재생
            GameObject _InsSoundObj = G5_OneLobby.inst.CreateObj( "ui_data/prefab/g5_sound_noItem", "G5_play_ui_bt_minimap_item" + (m_RareGoldenBell ? 1 : 0) );
            // With no bomb left the tap plays a no-item sound on the currently visible bomb
            // button, index 1 when the rare bell is equipped, and vibrates if vibration is on.
            if( GlobalMyInfo.mVibOn ) {
                iPhoneUtils.Vibrate();
            }

            if( _InsSoundObj == null ) {
                DebugMessageMgr.Log( "ERROR ::  G5_play_ui_bt_minimap_item" );
            }

        }
    }

    //-------------------------------------------------------
    public static void SetItemGauge( int _num ) {
        // Stores the gauge value and shows it on both variants; e.g. 5 of 20 fills them to 0.25.
        if( m_nMaxGauge == 0)   { return; }

        m_nCurGauge = _num;
        float _Value = (float)m_nCurGauge / m_nMaxGauge;
        m_barBombGauge[0].Value = _Value;
        m_barBombGauge[1].Value = _Value;
    }

    //-------------------------------------------------------
    public static bool IsNoMove() {
        return m_IsNoMoving;
    }

    public static void SetNoMove( bool _Is ) {
        // Reopening the dialog restarts its fill from zero; the dialog's visibility follows the
        // flag.
        m_NoMoveDelayTime   = 0.0f;
        m_IsNoMoving = _Is;
        m_btnNoMove.gameObject.SetActiveRecursively( m_IsNoMoving );
    }

    public static void Update_GatherNoMove()
    {
        // While the dialog is up, the bar fills over m_NoMoveDelayTime_Max seconds, e.g. 2 seconds
        // of a 4-second limit shows 0.5; at 1.0 the board is mixed automatically.
        if( m_IsNoMoving == false ) {return;}

        m_NoMoveDelayTime += Time.deltaTime;

        float _Value = m_NoMoveDelayTime / m_NoMoveDelayTime_Max;
        if( _Value >= 1.0f )
        {
            _Value = 1.0f;
            OnNoMoveFinish();
        }
        m_barNoMove.Value = _Value;
    }

    public static void OnNoMoveFinish() {
        // Ends the no-move wait and queues a mixing command, which costs no mix count.
        m_IsNoMoving = false;
        m_pCommandList.pushClass( new Command_BlocksMixing(ref m_pCommandList) );
    }

    public static void OnNoMoveDown()
    {
        // Pressing the no-move dialog is treated as pressing the mix button, so it spends a mix
        // when one is left.
        OnMixDown();
    }

    //---------------------------------------------------
    public static int GetMixNum() {
        return m_nMixCount_Cur;
    }

    public static void SetMixNum_Max( int _num ) {
        m_nMixCount_Max = _num;
        m_txtMixCount[0].Text = string.Format( "/{0}", m_nMixCount_Max );
    }

    public static void SetMixNum( int _num )
    {
        // Negative values are ignored, so a count never goes below 0.
        if( _num < 0 ) { return; }

        m_nMixCount_Cur = _num;
        m_txtMixCount[1].Text = string.Format( "{0}", m_nMixCount_Cur );
    }

    //----------------------------------
    public static void OnMixDown()
    {
        // Any clicked block is cancelled first; with no mix left only the no-item sound plays and
        // nothing is queued.
        G5_MouseMgr.CancelClickedObj();

        //--- 소리, 이펙트 재생
        if( m_nMixCount_Cur == 0 )
        {
            GameObject _InsSoundObj = G5_OneLobby.inst.CreateObj( "ui_data/prefab/g5_sound_noItem", "G5_play_ui_bt_minimap_mix" );
            if( _InsSoundObj == null ) {
                DebugMessageMgr.Log( "ERROR ::  G5_play_ui_bt_minimap_mix" );
            }
            return;	//13.09.27 There is no mix card
        }

        // A mix is spent, counted for the game, then the mixing command is queued.
        SetMixNum( m_nMixCount_Cur-1 );

        G5_OneLobby.inst.m_GameMain.m_UsedMixCount++;

        m_pCommandList.pushClass( new Command_BlocksMixing(ref m_pCommandList) );
    }
    //-----------------------------------------------------
    public static int GetHintNum() {
        return m_nHintCount_Cur;
    }

    public static void SetHintNum_Max( int _num ) {
        m_nHintCount_Max = _num;
        m_txtHintCount[0].Text = string.Format( "/{0}", m_nHintCount_Max );
    }

    public static void SetHintNum( int _num )
    {
        if( _num < 0 ) {return;}

        m_nHintCount_Cur = _num;
        m_txtHintCount[1].Text = string.Format( "{0}", m_nHintCount_Cur );
    }
    //----------------------------------------------
    public static void OnHintDown() {

        // While a hint is already on screen the press does nothing, neither spending a hint nor
        // playing a sound.
        if( G5_HintMgr.IsHintOnScreen() ){
            return;//13.09.27 - 화면에 이미 출력중이면 걍 리턴(갯수감소 및 사운드 출력없이)
        }

        if( m_nHintCount_Cur != 0 ) {
            G5_HintMgr.UseHint();

            G5_OneLobby.inst.m_GameMain.m_UsedHintCount++;
        }else {
            GameObject _InsSoundObj = G5_OneLobby.inst.CreateObj( "ui_data/prefab/g5_sound_noItem", "G5_play_ui_bt_minimap_hint" );
            if( _InsSoundObj == null ) {
                DebugMessageMgr.Log( "ERROR :: G5_play_ui_bt_minimap_hint" );
            }
        }
        // Runs on both branches; at 0 the -1 value is rejected by SetHintNum, so the count stays
        // 0.
        SetHintNum( m_nHintCount_Cur-1 );
    }

    // 12.04.30 Multi 모드 - 남은 블록수 세팅
    public static void SetRemainCount(uint _RemainCount ) {
        if( m_txtLeftBlock != null ) {
            // Shown as three digits, e.g. 7 becomes "007".
            m_txtLeftBlock.Text = string.Format("{0:000}", _RemainCount);
        }
    }

    //13.02.05 대전모드 - 남은 적 블록수 세팅
    public static void SetRemainCount_Enemy(uint _RemainCount) {
        if( m_txtLeftBlock_Enemy != null) {
            m_txtLeftBlock_Enemy.Text = string.Format("{0:000}", _RemainCount);
        }
    }

    public static void ClearThisStage() {
        // Stops the clock and records the unused seconds as score time, e.g. limit 90 with 30.6
        // elapsed gives 59; bonus time is not included.
        m_Enable_Timer = false;
        ST<G5_Score_Manager>.inst().SetScoreTime( (int)(m_Timer_Max - m_Timer) );
    }


    /// <summary>
    /// Stores the shared queue used by every command push in this class.
    /// </summary>
    public static void      SetCommandList( ref CommandList _pCommandList ) {
        m_pCommandList = _pCommandList;
    }


    //-------------------------------------------------------
    public static void		ShowLoadingForGameClear( bool _Show ) {
        // Shows or hides the game-clear loading dialog; does nothing if it was not found.
        if( m_btnLoadingForClear != null ) {
            m_btnLoadingForClear.gameObject.SetActiveRecursively( _Show );
        }
    }

    // 12.11.26 던전 모드 : 현재 미터 수
    public static void		SetPresentMeter_DG(uint _ClearMeter) {
        // The first label shows the given meters as four digits; the second shows stage number
        // times 5 plus the front continue line width.
        if( m_txtPresentMeter_DG != null ) {
            m_txtPresentMeter_DG.Text = string.Format("{0:0000}", _ClearMeter);
        }

        if( m_txtPresentMeter2_DG != null ) {
            m_txtPresentMeter2_DG.Text = string.Format("{0:0000}", G5_BlockMgr.m_GameLib.m_PresentStage_DG*5 + ST<G5_Global>.inst().m_FrontContinueLineWidth );

            //.. 스테이지, 플라이급이 너무 많아 4자리로 부족할 것 같아 9999 로 예외처리
            if( _ClearMeter >= 9999 ) {
                // The cap is decided by the argument, not by the computed value, and rewrites the
                // second label to 9999.
                m_txtPresentMeter2_DG.Text = string.Format("{0:0000}", 9999);
            }
        }
    }

    // 12.11.26 던전 모드 : 최대 미터 수
    public static void		SetMaxMeter_DG(uint _MaxMeter) {
        if( m_txtMaxMeter_DG != null ) {
            m_txtMaxMeter_DG.Text = string.Format("{0:0000}", _MaxMeter);
        }
    }

    //-------------------------------------------------------
    public static void		SetMinimapState( int _x, int _y, int nState ) {
        // Only forwards to the minimap when it is enabled, which is the same condition under which
        // it is created.
        if( ShowMiniMap ) {
            m_Minimap.SetBlockState( _x, _y, nState );
        }
    }

    //-----------13.09.27 장착한 아이템 UI 변경 처리's---------------
    public static void ApplyEquipItemUI() {
        // Swaps the bomb widgets first, then overrides counts for the rare block set and infinite
        // mix/hint; Initialize and Continue_Game both run this last so these overrides win.
        BombButtonChange( m_RareGoldenBell );

        if( m_RareBlockSet ) {Adjust_RareBomb_Count();}

        if( m_InfiniteMixHint ) {Adjust_Mix_Hint_Count();}
    }



    //13.09.27 장착한 폭탄정보에 따른 UI변경 처리
    public static void BombButtonChange( bool _IsEquipRareBlock ) {
        // Exactly one of each pair of widgets is active: index 1 when the rare item is equipped,
        // index 0 otherwise.
        m_barBombGauge[1].gameObject.SetActiveRecursively( _IsEquipRareBlock );
        m_barBombGauge[0].gameObject.SetActiveRecursively( !_IsEquipRareBlock );

        m_btnBomb[1].gameObject.SetActiveRecursively( _IsEquipRareBlock );
        m_btnBomb[0].gameObject.SetActiveRecursively( !_IsEquipRareBlock );
    }

    //13.09.27 레어 장비 장착 : 폭탄수 증가
    static void Adjust_RareBomb_Count() {
        // Sets the bell manager's maximum from item data, empties it and refills it with that many
        // items, each pushed with the other item-data value, then shows the new maximum as the HUD
        // count.
        int _MaxAbility = DataManager.GetItemData( 40000014 ).mValue;

        //PopItem_All : 폭탄갯수0, PushItem : 폭탄갯수증가
        ST<G5_BellManager>.inst().M_MaxItemCount = DataManager.GetItemData( 40000016 ).mValue;
        ST<G5_BellManager>.inst().PopItem_All();
        for (int i = 0 ; i < ST<G5_BellManager>.inst().M_MaxItemCount ; ++i) {
            ST<G5_BellManager>.inst().PushItem(_MaxAbility);
        }
        SetMaxItemCount(ST<G5_BellManager>.inst().M_MaxItemCount);
    }

    static void Adjust_Mix_Hint_Count() {
        // Shows one item-data value as both the mix and hint limits and fills the current counts
        // to it; the stored maximums used by Continue_Game stay unchanged.
        int _Ability = DataManager.GetItemData( 40000018 ).mValue;

        m_txtMixCount[0].Text = string.Format( "/{0}", _Ability );
        m_txtHintCount[0].Text = string.Format( "/{0}", _Ability );

        SetMixNum( _Ability );
        SetHintNum( _Ability );
    }

    //-----------13.09.27 장착한 아이템 UI 변경 처리's END---------------

    //13.09.24 등급바 별 설정
    static void SetGradeStars() {
        // Only Adventure mode has grade stars, so elsewhere the array stays unset and the timer
        // code that reads it is skipped.
        if( GlobalMyInfo.m_CurrentMode != Constants.eGameMode.Adventure ) { return; }

        for( int i=0; i < 4; i++ ) {
            m_sprStarGrade[i] = GameObject.Find( "G5_play_ui_img_timebar_star"+i ).GetComponent< PackedSprite >();
        }

        // Stars 0 to 2 sit at 1 - grade percent / 100 along the time track for the current stage,
        // e.g. 30 percent places a star 70 percent of the way from the start; star 3 always sits
        // at the end.
        int currentStage = GlobalMyInfo.m_StageData.CurrentStage;
        for( int i=0; i < 4; i++ ) {
            float percent = 0f;

            if( i == 0 ) {
                percent = 1f-ST<G5_Score_Manager>.inst().M_AdGradeSet.S_Percent[currentStage] / 100f;
            }else if( i == 1 ) {
                percent = 1f-ST<G5_Score_Manager>.inst().M_AdGradeSet.A_Percent[currentStage] / 100f;
            }else if( i == 2 ) {
                percent = 1f-ST<G5_Score_Manager>.inst().M_AdGradeSet.B_Percent[currentStage] / 100f;
            }else {
                percent = 1f;
            }

            Vector3 vec;
            vec = new Vector3();
            vec.x = m_sprStarGrade[i].transform.localPosition.x;
            // Only y follows the track; x and z keep the star's own position.
            vec.y = m_vLeftTimeStart.y + percent * m_vLeftTimeDist.y;
            vec.z = m_sprStarGrade[i].transform.localPosition.z;
            m_sprStarGrade[i].transform.localPosition = vec;
        }
    }

    public static void OnClosePopup( bool _bRet ) {
        // Used as the close callback of every popup here: re-enables the continue button, ends any
        // continue wait and hides all loading overlays.
        m_btnContinue.SetControlState( UIButton.CONTROL_STATE.NORMAL );
        m_IsWaitReceiveContinue = false;
        Loading_Img.OffAll( 15 );
    }
}
