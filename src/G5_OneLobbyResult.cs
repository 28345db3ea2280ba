/*
 * Drives the results screen shown after an adventure map is cleared. Start fills in coins,
 * equipped item counts, experience, level icons and the grade-time markers, then sets mEffState to
 * LEVELUP. Update then plays the enumEffState sequence one step at a time, waiting m_nDelay frames
 * between steps: level-up popup, emblem dialog, remaining-time bar, four grade stars, fireworks,
 * coin effect and experience count-up. Two steps wait on the user: the level-up popup calls
 * OnLevelUpPopup and the emblem dialog's button calls G5_advClear_ui_dia_emblum, and each of these
 * advances the state. mNextStageOpened, set while emblems are viewed, decides which lobby the back
 * button returns to.
 */
using System;
using UnityEngine;

public class G5_OneLobbyResult : G5_OneLobbyBase
{
    /// <summary>
    /// The order of values is the order in which Update plays the result effects. Update and the
    /// callbacks advance with mEffState++, so inserting or reordering members changes the sequence.
    /// GRADE0 to GRADE3 must stay consecutive because one shared case handles all four.
    /// </summary>
    private enum enumEffState
    {
        NONE = -1,

        LEVELUP = 0,
        EMBLEM,
        LEFTTIME,
        GRADE0,
        GRADE1,
        GRADE2,
        GRADE3,
        FIREWORK,
        COIN,
        EXP,
        MAX,
    }

    /// <summary>
    /// Number of frames Update waits before running the next step, counted from each time a step
    /// resets mCurFrame to 0.
    /// </summary>
    private static int m_nDelay = 12;
    GameObject mCurLevelIcon;
    GameObject mNextLevelIcon;
    GameObject mCoinEff;
    GameObject mEmblemEff;
    GameObject m_btnEmblem;
    GameObject mObtainedEmblem;
    /// <summary>
    /// Index into GlobalMyInfo.mMyEmblems.mLastObtainedEmblems of the emblem currently shown in the
    /// dialog.
    /// </summary>
    int mCurEmb;// emblem 
    /// <summary>
    /// Set when a viewed emblem matches the emblem code of stage data 1 to 4;
    /// G5_advClear_ui_bt_prevScene then goes to the STAGE lobby instead of MAP.
    /// </summary>
    bool mNextStageOpened;

    /// <summary>
    /// Upper bound on the number of ticks in the experience count-up; the EXP step also uses it to
    /// jump to the end once mCount reaches it.
    /// </summary>
    private static int m_nMaxTimeForCounting = 36;
    G5_Score_Manager m_ScoreMgr;
    enumEffState mEffState;
    /// <summary>
    /// mCurFrame counts frames since the last reset. mCount holds per-step progress: a one-shot
    /// guard in LEVELUP and EMBLEM, the star index in GRADE0 to GRADE3, and the tick count in EXP.
    /// </summary>
    int mCurFrame;
    UIProgressBar mProgEXP;
    SpriteText mTxtEXP;
    UIProgressBar mProgTime;
    PackedSprite mSprTime;
    SpriteText mTxtRelativeRank;

    int m_nCurEXP;
    int m_nNextEXP;
    /// <summary>
    /// m_fCurExpRate is the bar fill being animated. m_fIncExpRate is added to it once per counted
    /// point, so the bar reaches the next-level rate in about m_nMaxTimeForCounting steps at most.
    /// </summary>
    float m_fCurExpRate;
    float m_fIncExpRate;

    int mCount;
    /// <summary>
    /// m_fIncTimeRate is one twentieth of m_fEndTimeRate, so the time bar fills in 20 frames once
    /// LEFTTIME starts.
    /// </summary>
    float m_fIncTimeRate;
    float m_fEndTimeRate;

    GameObject mLevelUpEffect;

    public override void Start()
    {
        mNextStageOpened = false;

        G5_Item_Manager mItem = ST<G5_Item_Manager>.inst();
        m_ScoreMgr = ST<G5_Score_Manager>.inst();
        GameObject.Find("G5_advClear_ui_txt_coin").GetComponent<SpriteText>().Text = string.Format("x{0:00}", GlobalMyInfo.mLastObtained_Coin);

        // Each item slot shows its count when the item is equipped and is hidden otherwise. Slots
        // 1, 3 and 5 show only when both the base item and its upgrade are equipped.
        if (ST<G5_Item_Manager>.inst().m_IsLightningEquip == true)
            GameObject.Find("G5_advClear_ui_txt_item0").GetComponent<SpriteText>().Text = string.Format("x{0:00}", mItem.m_LightningCount);
        else
            GameObject.Find("G5_advClear_ui_img_item0").SetActiveRecursively(false);

        if (ST<G5_Item_Manager>.inst().m_IsLightningEquip && ST<G5_Item_Manager>.inst().m_IsThunderBoltEquip == true)
            GameObject.Find("G5_advClear_ui_txt_item1").GetComponent<SpriteText>().Text = string.Format("x{0:00}", mItem.m_ThunderBoltCount);
        else
            GameObject.Find("G5_advClear_ui_img_item1").SetActiveRecursively(false);

        if (ST<G5_Item_Manager>.inst().m_IsIceEquip == true)
            GameObject.Find("G5_advClear_ui_txt_item2").GetComponent<SpriteText>().Text = string.Format("x{0:00}", mItem.m_IceCount);
        else
            GameObject.Find("G5_advClear_ui_img_item2").SetActiveRecursively(false);

        if (ST<G5_Item_Manager>.inst().m_IsIceEquip && ST<G5_Item_Manager>.inst().m_IsBlizzardEquip == true)
            GameObject.Find("G5_advClear_ui_txt_item3").GetComponent<SpriteText>().Text = string.Format("x{0:00}", mItem.m_BlizzardCount);
        else
            GameObject.Find("G5_advClear_ui_img_item3").SetActiveRecursively(false);

        if (ST<G5_Item_Manager>.inst().m_IsFireEquip == true)
            GameObject.Find("G5_advClear_ui_txt_item4").GetComponent<SpriteText>().Text = string.Format("x{0:00}", mItem.m_FireCount);
        else
            GameObject.Find("G5_advClear_ui_img_item4").SetActiveRecursively(false);

        if (ST<G5_Item_Manager>.inst().m_IsFireEquip && ST<G5_Item_Manager>.inst().m_IsMeteoEquip == true)
            GameObject.Find("G5_advClear_ui_txt_item5").GetComponent<SpriteText>().Text = string.Format("x{0:00}", mItem.m_MeteoCount);
        else
            GameObject.Find("G5_advClear_ui_img_item5").SetActiveRecursively(false);

        //exp
        mProgEXP = GameObject.Find("G5_advClear_ui_prog_grade0").GetComponent<UIProgressBar>();
        mTxtEXP = GameObject.Find("G5_advClear_ui_txt_grade").GetComponent<SpriteText>();

        m_nCurEXP = GlobalMyInfo.m_nPrevExp;
        m_nNextEXP = GlobalMyInfo.mExp;
        // If the previous experience is greater than the current one, counting starts from 0.
        if (m_nCurEXP > m_nNextEXP)
            m_nCurEXP = 0;

        m_fCurExpRate = GlobalMyInfo.GetCurLevelRate();

        // One step per experience point, capped at m_nMaxTimeForCounting. For example, going from
        // 100 to 150 gives 50, capped to 36, so the rate difference is split over 36 steps. With
        // no experience gained nTime is 0 and the quotient is not finite, but the EXP step then
        // ends without using it.
        int nTime = (m_nNextEXP - m_nCurEXP);
        if (nTime > m_nMaxTimeForCounting)
            nTime = m_nMaxTimeForCounting;

        m_fIncExpRate = (GlobalMyInfo.GetNextLevelRate() - m_fCurExpRate) / nTime;

        mProgEXP.Value = m_fCurExpRate;
        mTxtEXP.Text = string.Format(StringMgr.GetDesc(70000165), m_nCurEXP, GlobalMyInfo.GetNextLevelExp());

        int nCurLevel = GlobalMyInfo.nLevel;

        mCurLevelIcon = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_" + nCurLevel, "G5_advClear_ui_prefab_grade0");
        int nNextLevel = 0;
        // At level 68 the next-level icon repeats the current level's icon.
        if (nCurLevel == 68) //max level  ===================================>>
            nNextLevel = nCurLevel;
        else
            nNextLevel = nCurLevel + 1;

        mNextLevelIcon = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_" + nNextLevel, "G5_advClear_ui_prefab_grade1");

        //time
        // StarIcon
        GameObject.Find("G5_advClear_ui_txt_timeStar1").GetComponent<SpriteText>().Text =
            string.Format("{0}:{1:00}", (int)(ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.B) / 60f), (int)(ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.B) % 60f));
        // Grade times are shown as minutes:seconds, so 95 seconds gives 1:35. timeStar1, 2 and 3
        // carry the B, A and S times.
        GameObject.Find("G5_advClear_ui_txt_timeStar2").GetComponent<SpriteText>().Text =
            string.Format("{0}:{1:00}", (int)(ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.A) / 60f), (int)(ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.A) % 60f));
        GameObject.Find("G5_advClear_ui_txt_timeStar3").GetComponent<SpriteText>().Text =
            string.Format("{0}:{1:00}", (int)(ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.S) / 60f), (int)(ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.S) % 60f));

        Vector3 localTimePos = new Vector3();
        // fRate is the width of the time track between its start and end markers.
        float fRate = GameObject.Find("G5_advClear_ui_img_timeStar_end").transform.localPosition.x - GameObject.Find("G5_advClear_ui_img_timeStar_start").transform.localPosition.x;
        localTimePos.y = GameObject.Find("G5_advClear_ui_img_timeStar0").transform.localPosition.y;
        localTimePos.z = GameObject.Find("G5_advClear_ui_img_timeStar0").transform.localPosition.z;


        // Each grade marker sits at start.x plus its grade time as a fraction of M_TotalTime,
        // times the track width. For example, start 0, width 10 and a B time of 60 out of 120 give
        // x = 5. The y and z values come from timeStar0.
        localTimePos.x = GameObject.Find("G5_advClear_ui_img_timeStar_start").transform.localPosition.x;
        localTimePos.x += ((ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.B) / ST<G5_Score_Manager>.inst().M_TotalTime) * fRate);
        GameObject.Find("G5_advClear_ui_img_timeStar1").transform.localPosition = localTimePos;

        localTimePos.x = GameObject.Find("G5_advClear_ui_img_timeStar_start").transform.localPosition.x;
        localTimePos.x += ((ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.A) / ST<G5_Score_Manager>.inst().M_TotalTime) * fRate);
        GameObject.Find("G5_advClear_ui_img_timeStar2").transform.localPosition = localTimePos;

        localTimePos.x = GameObject.Find("G5_advClear_ui_img_timeStar_start").transform.localPosition.x;
        localTimePos.x += ((ST<G5_Score_Manager>.inst().GetGradeTime(MyMap.Grade.S) / ST<G5_Score_Manager>.inst().M_TotalTime) * fRate);
        GameObject.Find("G5_advClear_ui_img_timeStar3").transform.localPosition = localTimePos;


        mProgTime = GameObject.Find("G5_advClear_ui_prog_timebar").GetComponent<UIProgressBar>();
        mSprTime = GameObject.Find("G5_advClear_ui_img_myTimeBar").GetComponent<PackedSprite>();

        GameObject.Find("G5_advClear_ui_txt_myTimeT").GetComponent<SpriteText>().Text
            = string.Format("{0}:{1:00}", (int)ST<G5_Score_Manager>.inst().M_RemainTime / 60, (int)ST<G5_Score_Manager>.inst().M_RemainTime % 60);

        m_fIncTimeRate = ST<G5_Score_Manager>.inst().M_RemainTime / ST<G5_Score_Manager>.inst().M_TotalTime / 20f;
        // End fill of the time bar is remaining time over total time. For example, 30 out of 120
        // gives 0.25, with a per-frame step of 0.0125.
        m_fEndTimeRate = ST<G5_Score_Manager>.inst().M_RemainTime / ST<G5_Score_Manager>.inst().M_TotalTime;

        Vector3 localSprPos = new Vector3();
        localSprPos.x = GameObject.Find("G5_advClear_ui_img_myTimeBar").transform.localPosition.x;
        localSprPos.y = GameObject.Find("G5_advClear_ui_img_myTimeBar").transform.localPosition.y;
        localSprPos.z = GameObject.Find("G5_advClear_ui_img_myTimeBar").transform.localPosition.z;

        // The player's time sprite moves right from its own scene position by the same fraction of
        // the track width, not from the start marker.
        localSprPos.x += m_fEndTimeRate * fRate;
        mSprTime.transform.localPosition = localSprPos;

        // The sequence starts at LEVELUP with counters reset; the emblem dialog stays hidden until
        // the EMBLEM step.
        mEffState = enumEffState.LEVELUP;
        mCurFrame = 0;
        mCount = 0;

        m_btnEmblem = GameObject.Find("G5_advClear_ui_dia_emblum");
        m_btnEmblem.SetActiveRecursively(false);

        G5_OneLobby.inst.mMyInfo.SetJoyPotAni(JoyObjChar.Ani.Win);

        G5_GameGuideMgr mgr = ST<G5_GameGuideMgr>.inst();
        mgr.ShowGuide(GuideData.GuideType.PAY_ITEM_GIVE3, false);

        // When offline, a popup appears once the offline coin total reaches 999 (only if coins
        // were earned this time). Another appears once the offline experience total reaches 9999.
        if (false == ST<G5_NetMgr>.inst().IsConnectGameServer())
        {
            if (GlobalMyInfo.m_nObtained_Offline_Coin >= 999 && GlobalMyInfo.mLastObtained_Coin > 0)            
                GlobalPopup.Popup(70000099);
            if (GlobalMyInfo.m_nObtained_Offline_Exp >= 9999)            
                GlobalPopup.Popup(70000201);
        }

        mTxtRelativeRank = GameObject.Find("G5_advClear_ui_txt_lv").GetComponent<SpriteText>();
        mTxtRelativeRank.gameObject.SetActiveRecursively(false);
        // For a nonzero level type, the bar and next-level icon are hidden and experience is shown
        // as a bare number. Type 1 shows the relative rank as a percentage; type 2 shows it as a
        // place.
        if(GlobalMyInfo.m_LevelType != 0)
        {
            mProgEXP.gameObject.SetActiveRecursively(false);
            mNextLevelIcon.gameObject.SetActiveRecursively(false);
            mTxtEXP.Text = string.Format("" + m_nCurEXP);
            mTxtRelativeRank.gameObject.SetActiveRecursively(true);
            if(GlobalMyInfo.m_LevelType == 1)
                mTxtRelativeRank.Text = string.Format("god.{0}%", GlobalMyInfo.m_nRelativeClassRank);
            else if (GlobalMyInfo.m_LevelType == 2)
                mTxtRelativeRank.Text = string.Format("no.{0}", GlobalMyInfo.m_nRelativeClassRank);
        }
    }

    /// <summary>
    /// Replaces the shown emblem with entry mCurEmb. The previous emblem object is destroyed and
    /// the prefab is chosen by emblem code and level, then placed on the dialog. Its click is
    /// routed to G5_OneLobby.inst by the name G5_advClear_ui_dia_emblum. The name and description
    /// texts are set and a get effect is spawned. mCurEmb must be a valid index.
    /// </summary>
    void RefreshCurEmb()
    {
        G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
        int nCode = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;
        //Calculate level
        mObtainedEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_" + nCode + "_" + GlobalMyInfo.GetEmblemLevel(nCode), m_btnEmblem.transform, new Vector3(-4.2f, 0.0f, -0.3f));

        mObtainedEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
        mObtainedEmblem.GetComponent<UIButton>().methodToInvoke = "G5_advClear_ui_dia_emblum";

        string strName = GlobalMyInfo.GetEmblemNameString(nCode);
        string strDesc = GlobalMyInfo.GetEmblemDescString(nCode, true);
        GameObject.Find("G5_advClear_ui_emblumTxt0").GetComponent<SpriteText>().Text = strName;
        GameObject.Find("G5_advClear_ui_emblumTxt1").GetComponent<SpriteText>().Text = strDesc;

        mEmblemEff = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_emblem_get");
    }

    /// <summary>
    /// Advances the emblem dialog. It first checks the shown emblem against the emblem codes of
    /// stage data 1 to 4 to set mNextStageOpened. After the last emblem, the dialog is hidden, the
    /// guide for that emblem's type opens, and mEffState moves past EMBLEM with counters reset.
    /// Otherwise the next emblem is shown.
    /// </summary>
    public void G5_advClear_ui_dia_emblum()
    {
        int nCode = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;
        for (int i = 1; i < 5; ++i)
        {
            if (nCode == DataManager.m_StageData[i].mEmbCode)
                mNextStageOpened = true;
        }

        if (++mCurEmb >= GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count)
        {
            m_btnEmblem.SetActiveRecursively(false);

            G5_GameGuideMgr mgr = ST<G5_GameGuideMgr>.inst();
            mgr.EmblemTypeGuideOpen(nCode);

            mEffState++;
            mCurFrame = 0;
            mCount = 0;

        }
        else
            RefreshCurEmb();
    }

    /// <summary>
    /// Restores the normal character animation, destroys the objects this screen holds, and forces
    /// a garbage collection.
    /// </summary>
    public override void Clear()
    {        
        G5_OneLobby.inst.mMyInfo.SetJoyPotAni(JoyObjChar.Ani.Normal);

        G5_OneLobby.inst.DestroyObj(mCurLevelIcon);
        G5_OneLobby.inst.DestroyObj(mNextLevelIcon);
        G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
        G5_OneLobby.inst.DestroyObj(mLevelUpEffect);        
        G5_OneLobby.inst.DestroyObj(mEmblemEff);

        System.GC.Collect();
    }

    /// <summary>
    /// Runs one step of the effect sequence per call once m_nDelay frames have passed since
    /// mCurFrame was last reset. Nothing runs while the clear grade is negative.
    /// </summary>
    public override void Update()
    {
        if (m_ScoreMgr.M_eClearGrade < 0)
            return;

        if (mEffState > enumEffState.MAX) //초과하지 않도록...
            return;

        ++mCurFrame;
        if (mCurFrame < m_nDelay)
            return;

        switch (mEffState)
        {
            
            // mCount keeps the level-up check to a single run. The state then stays here until
            // OnLevelUpPopup advances it, either when the popup closes (below level 58) or by a
            // direct call (level 58 and above).
            case enumEffState.LEVELUP:
                if (mCount == 0)
                {
                    mCount++;

                    if (GlobalMyInfo.m_bIsLeveUp)
                    {
                        if (GlobalMyInfo.nLevel < 58)
                            GlobalPopup.Popup(70000120, ePopupStyle._JustClose, OnLevelUpPopup);
                        else
                            OnLevelUpPopup(true);


                        G5_GameGuideMgr inst = ST<G5_GameGuideMgr>.inst();
                        inst.ShowGuide(GuideData.GuideType.PAY_ITEM_USE, false);
                    }
                    else
                    {
                        mEffState++;
                        mCount = 0;
                        mCurFrame = 0;
                    }
                }
                break;
            // With no new emblems this step is skipped. Otherwise the dialog opens at the first
            // emblem and the state waits for G5_advClear_ui_dia_emblum to move past the last one.
            case enumEffState.EMBLEM:
                if (mCount == 0)
                {
                    mCount++;

                    if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
                    {
                        m_btnEmblem.SetActiveRecursively(false);
                        mCurFrame = 0;
                        mCount = 0;
                        mEffState++;
                    }
                    else
                    {
                        m_btnEmblem.SetActiveRecursively(true);
                        mCurEmb = 0;
                        RefreshCurEmb();
                        GlobalMyInfo.m_bChangedEmblem = true;
                    }
                }                                                
                break;
            case enumEffState.LEFTTIME:
                // On the first frame of this step the four time stars are set. Star i shows frame
                // 0 when i is at most the clear grade value, and frame 1 above it.
                if (mProgTime.Value == 0)
                {
                    int nCurFrame = 0;

                    for (int i = 0; i < 4; ++i)
                    {
                       nCurFrame = (i <= (int)m_ScoreMgr.M_eClearGrade) ? 0 : 1;
                        GameObject.Find("G5_advClear_ui_img_timeStar" + i).GetComponent<PackedSprite>().SetCurFrame(nCurFrame);
                    }
                }
                // The bar then grows by m_fIncTimeRate every frame, clamped at m_fEndTimeRate.
                // There is no delay between these frames because mCurFrame is not reset until the
                // bar is full. With zero remaining time the step ends at once.
                if (mProgTime.Value < m_fEndTimeRate)
                {
                    mProgTime.Value += m_fIncTimeRate;
                    if (mProgTime.Value > m_fEndTimeRate) mProgTime.Value = m_fEndTimeRate;
                }
                else
                {
                    mCurFrame = 0;
                    mCount = 0;
                    mEffState++;
                }
                break;
            // Each GRADE state sets star mCount (which LEFTTIME left at 0) and then advances both.
            // For example, a grade value of 2 lights stars 0 to 2 with a star effect and leaves
            // star 3 at frame 0.
            case enumEffState.GRADE0:
            case enumEffState.GRADE1:
            case enumEffState.GRADE2:
            case enumEffState.GRADE3:
                int nFrame =
                    (mCount <= (int)m_ScoreMgr.M_eClearGrade) ? 1 : 0;
                GameObject.Find("G5_advClear_ui_sta_mapGrade" + mCount).GetComponent<PackedSprite>().SetCurFrame(nFrame);
                if (nFrame == 1)
                    G5_OneLobby.inst.CreateObj("effect_prefab/ui_effect_star", "G5_advClear_ui_sta_mapGrade" + mCount);
                mCurFrame = 0;
                mEffState++;
                mCount++;
                break;
            // Fireworks play only for grade S. Otherwise mCurFrame is set to m_nDelay so COIN runs
            // on the next frame without waiting.
            case enumEffState.FIREWORK:
                if (m_ScoreMgr.M_eClearGrade == MyMap.Grade.S)
                {
                    G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_fireworks");                    
                    mCurFrame = 0;
                }
                else
                    mCurFrame = m_nDelay;

                mEffState++;
                break;
            case enumEffState.COIN:
                // A null result is only logged; the sequence still advances.
                mCoinEff = G5_OneLobby.inst.CreateObj("effect_prefab/ui_effect_coin", "G5_advClear_ui_prefab_coin");
                if (mCoinEff == null)
                    DebugMessageMgr.Log("ERROR ::  G5_advClear_ui_prefab_coin");
                mCurFrame = 0;
                mCount = 0;
                mEffState++;
                break;
            // Adds one experience point per frame, creating the level-up effect on the first tick.
            // When mCount reaches m_nMaxTimeForCounting, m_nCurEXP jumps to one below the target
            // so the next increment lands on it. For example, 100 to 150 counts 36 single points
            // to 136, then the 37th tick jumps to 150.
            case enumEffState.EXP:
                if (GlobalMyInfo.m_bIsLeveUp)
                {
                    if(mCount == 0)
                        mLevelUpEffect = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_levelup");
                }
                if (mCount == m_nMaxTimeForCounting)
                    m_nCurEXP = m_nNextEXP - 1;

                if (m_nCurEXP < m_nNextEXP)
                {
                    m_fCurExpRate += m_fIncExpRate;
                    m_nCurEXP++;

                    // Level type 0 animates the bar and the current/next text; other types only
                    // update the bare number.
                    if (GlobalMyInfo.m_LevelType == 0)
                    {
                        mProgEXP.Value = m_fCurExpRate;
                        mTxtEXP.Text = string.Format(StringMgr.GetDesc(70000165), m_nCurEXP, GlobalMyInfo.GetNextLevelExp());
                    }
                    else
                    {
                        mTxtEXP.Text = string.Format("" + m_nCurEXP);
                    }
                    mCount++;
                }
                else
                {
                    mCurFrame = 0;
                    mCount = 0;
                    mEffState++;
                }
                break;
        } //switch( mEffState )
    }

    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
    }

    /// <summary>
    /// Returns to the STAGE lobby when an emblem viewed here matched a stage emblem, otherwise to
    /// the MAP lobby, both behind the loading screen.
    /// </summary>
    public void G5_advClear_ui_bt_prevScene()
    {
        if(mNextStageOpened)
            Loading_Img.On(new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.STAGE);
        else
            Loading_Img.On(new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.MAP);
    }
    /// <summary>
    /// Replays the same map through Play.
    /// </summary>
    public void G5_advClear_ui_bt_rePlay()
    {
        Play(G5_OneLobby.inst.Replay_Adventure);
    }
    /// <summary>
    /// G5_OneLobby calls this only when the map has a next map, which it plays.
    /// </summary>
    public void G5_advClear_ui_bt_main()
    {
        Play(G5_OneLobby.inst.PlayNextMap);
    }
    /// <summary>
    /// The item shop first where it applies, whose close calls _Play; else _Play without items.
    /// </summary>
    void Play(CallBack_After_AnsUseItem _Play)
    {
        // The level-up effect is destroyed before either path starts play.
        G5_OneLobby.inst.DestroyObj(mLevelUpEffect);

        // When online and at or above the equip level limit, the item shop is initialized and
        // handed _Play.
        if (ST<G5_NetMgr>.inst().IsConnectGameServer() && GlobalMyInfo.nLevel >= ST<G5_Global>.inst().m_LimitLevelForEquip)
        {
            G5_ItemShop.Init("G5_adv_clear_1", _Play, 8.5f, false);
        }

        // If the shop is not open, equipped items are cleared and play starts right away.
        if (!G5_ItemShop.m_Opened)
        {
            GlobalMyInfo.Clear_EquipItem(true);
            _Play();
        }
    }

    /// <summary>
    /// Popup close callback; the result value is ignored and the sequence moves past LEVELUP.
    /// </summary>
    void OnLevelUpPopup(bool _bRet)
    {
        mEffState++;
        mCount = 0;
        mCurFrame = 0;
    }
}
