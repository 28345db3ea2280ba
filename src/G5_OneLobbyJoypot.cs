/*
 * Drives the joypot lobby screen, where seeds, pots and items are bought and alarms for each
 * line's characters are shown. Start or a joypot-list-complete packet runs StartScene, which
 * refreshes coin and cash, pulls queued alarms from JoySys and enters Seed mode. After that,
 * Update polls JoySys, keeps the alarm list current and steps the shown coin count toward the real
 * one. Button handlers switch between Seed, Pot and Item modes, and the choice of mode decides
 * where paging and alarm refreshes go. NetworkUpdate applies each purchase or character answer to
 * JoySys and the dialogs, then asks the server for fresh coin and cash.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class G5_OneLobbyJoypot : G5_OneLobbyBase
{
    ///////////////////////////////////////////////////////////////////
    // Enum
    public enum Mode
    {
        Invalid = 0,
        Seed,
        Pot,
        Item,
    }
    /// <summary>
    /// Seed while the line dialog is in use and Pot or Item while the buy pages are in use;
    /// UpdateAlarms and the up and down buttons branch on it.
    /// </summary>
    public Mode mCurMode;

    private SpriteText mCoin = null;
    private SpriteText mCash = null;
    private GameObject mAlarmDlg = null;
    private UIScrollList mAlarmList = null;
    private GameObject mAlarmButton = null;
    private Transform mJoyParentDlg = null;
    /// <summary>
    /// Kept index for index with the rows of mAlarmList: AddAlarm appends to both, and
    /// DelAlarm(int) removes the same index from both.
    /// </summary>
    private List<JoyAlarm> mAlarms = new List<JoyAlarm>();
    /// <summary>
    /// Stays false until StartScene has run once, so Update does not touch JoySys or the dialogs
    /// before the scene is built.
    /// </summary>
    private bool mSceneStarted = false;
    private string strParent_JoyDlg = "UI_data/prefab/";

    public CurJoyDlg mCurJoyDlg = null;
    public JoyLineDlg mLineDlg = null;
    public PotItemDlg mPotItemDlg = null;

    private GameObject m_btnEmblem = null;
    private GameObject mObtainedEmblem = null;
    private int mCurEmb = 0;
    private GameObject mSharePopup = null;
    private SpriteText mPopupText = null;
    private GameObject mShareGiftPopup = null;
    private SpriteText mGiftPopupText = null;
    /// <summary>
    /// The coin value now on screen; Update moves it one step at a time toward
    /// GlobalMyInfo.m_nCoin.
    /// </summary>
    private int mCurCoin = 0;
    private int mCurFrame = 0;
    /// <summary>
    /// Gift code held between sending a character gift and sharing it with a friend; 0 means there
    /// is nothing to share.
    /// </summary>
    private int mFriendGift = 0;

    public G5_OneLobbyJoypot()
        :base()
    {
        mCurJoyDlg = new CurJoyDlg(this);
        mLineDlg = new JoyLineDlg(this);

        // GameObject.Find only sees active objects, so these named objects must be active in the
        // scene when the lobby is built.
        mCoin = GameObject.Find("G5_joy_ui_txt_coin").GetComponent<SpriteText>();
        mCash = GameObject.Find("G5_joy_ui_txt_cash").GetComponent<SpriteText>();
        mJoyParentDlg = GameObject.Find("G5_joy").transform;

        // The call also caches the button object while it is still active; later lookups by name
        // could not find it once it is hidden.
        Show_AlarmButton(false);

		// GuideMgr
		ST<G5_GameGuideMgr>.inst().ShowGuide(GuideData.GuideType.JOYPOT_USE, false);

        // Starting from the real coin count means nothing animates on the first frames.
        mCurCoin = GlobalMyInfo.m_nCoin;
        mCurFrame = 0;
    }

    private void Create_SharePopup()
    {
        mSharePopup = G5_OneLobby.inst.CreateObj_KeepPos(strParent_JoyDlg, "G5_joy_ui_dia_share", mJoyParentDlg);
        // The text is looked up by name right after the popup is made, while it is still active.
        mPopupText = GameObject.Find("G5_joyShare_ui_txt_0").GetComponent<SpriteText>();
    }

    private void Create_GiftSharePopup()
    {
        mShareGiftPopup = G5_OneLobby.inst.CreateObj_KeepPos(strParent_JoyDlg, "G5_joy_ui_dia_share2", mJoyParentDlg);
        mGiftPopupText = GameObject.Find("G5_joyShare_ui_txt_0_2").GetComponent<SpriteText>();
    }

    public void Show_SharePopup(bool _Show)
    {
        if (null == mSharePopup)
            Create_SharePopup();

        mSharePopup.SetActiveRecursively(_Show);
    }

    public void Show_ShareGiftPopup(bool _Show)
    {
        // The cast means the current line's joy must be a character; with no joy the popup is left
        // unchanged.
        MyChar mine = (MyChar)JoySys.GetCurLineJoy();
        if (null == mine)
            return;
        // Showing is refused when no gift code is held, but hiding always goes through.
        if (_Show && 0 == mFriendGift)
            return;

        if (null == mShareGiftPopup)
            Create_GiftSharePopup();

        mShareGiftPopup.SetActiveRecursively(_Show);
        // The text is rebuilt on each call, so it always reflects the current mFriendGift.
        mGiftPopupText.Text = string.Format(StringMgr.GetDesc(70000106), StringMgr.GetName(mFriendGift) + "\n" + StringMgr.GetDesc(70000105));
    }

    private void Create_EmblemPrefab()
    {
        m_btnEmblem = G5_OneLobby.inst.CreateObj_KeepPos(strParent_JoyDlg, "G5_joy_ui_dia_emblum", mJoyParentDlg);
    }

    private void Show_EmblemButton(bool _Show)
    {
        // The emblem prefab is made on first use and then only shown or hidden.
        if (null == m_btnEmblem)
            Create_EmblemPrefab();

        m_btnEmblem.SetActiveRecursively(_Show);
    }

    private void Create_AlarmDlgPrefab()
    {
        mAlarmDlg = G5_OneLobby.inst.CreateObj_KeepPos(strParent_JoyDlg, "G5_joy_ui_dia_alram", mJoyParentDlg);
        // The scroll list is found by name while the fresh prefab is active, and it is emptied
        // before the dialog is hidden.
        mAlarmList = GameObject.Find("G5_alram_ui_scrollList").GetComponent<UIScrollList>();
        mAlarmList.ClearList(true);

        mAlarmDlg.SetActiveRecursively(false);
    }

    private void Show_AlarmDlg(bool _Show)
    {
        if (null == mAlarmDlg)
            Create_AlarmDlgPrefab();

        mAlarmDlg.SetActiveRecursively(_Show);
    }

    private void Show_AlarmButton(bool _Show)
    {
        // Cached on the first call, since Find cannot reach the button after
        // SetActiveRecursively(false) has hidden it.
        if (null == mAlarmButton)
            mAlarmButton = GameObject.Find("G5_joy_ui_bt_alram");

        mAlarmButton.GetComponent<UIButton>().gameObject.SetActiveRecursively(_Show);
    }

    ///////////////////////////////////////////////////////////////////
    // Function
    public override void Start()
    {
        // Invalid makes the first GoSeedMode a real change from any earlier mode.
        mCurMode = Mode.Invalid;
        StartScene();
    }

    public void StartScene()
    {
        // The order matters: alarms and the current-joy dialog are brought up to date before
        // GoSeedMode selects a slot button.
        RefreshCoinCash();
        UpdateAlarms();

        mCurJoyDlg.Refresh();

        GoSeedMode();

        mSceneStarted = true;
    }

    public void RefreshCoinCash()
    {
        // mCurCoin is set too, so a refresh makes the shown coin count jump to the new value with
        // no count animation.
        mCurCoin = GlobalMyInfo.m_nCoin;
        mCoin.Text = GlobalMyInfo.m_nCoin.ToString();
        mCash.Text = GlobalMyInfo.m_nCash.ToString();
    }

    public override void Clear()
    {
        mLineDlg.Release();
        mCurJoyDlg.Release();
        if (null != mPotItemDlg)
            mPotItemDlg.Release();

        // Alarms still held here are handed back to JoySys's queue, so a later lobby can pop them
        // again.
        foreach (var v in mAlarms)
            JoySys.mAlarms.Enqueue(v);

        System.GC.Collect();
    }

    public override void Update()
    {
        if (mSceneStarted)
        {
            // A true result from JoySys.Update means seed timing changed, so the remaining-time
            // display is refreshed.
            if (JoySys.Update(false))
                mCurJoyDlg.RefreshSeedTime();
            UpdateAlarms();
            if (null != mPotItemDlg)
                mPotItemDlg.Update();
        }

        ////////////////////////////////////////////////////////
        ++mCurFrame;
        // Every sixth frame the shown coin count moves one step toward the real count, with a tick
        // sound if sound is on. For example, shown 100 and real 103 takes three steps, six frames
        // apart. mCurFrame is reset only after a step, so the counter keeps climbing while the
        // counts match and the next change starts at once.
        if (mCurFrame > 5 && mCurCoin != GlobalMyInfo.m_nCoin)
        {
            if (mCurCoin < GlobalMyInfo.m_nCoin)
                ++mCurCoin;
            else
                --mCurCoin;

            mCoin.Text = mCurCoin.ToString();

            if (GlobalMyInfo.mSoundOn)
                G5_OneLobby.inst.CreateObj("sound/g5_sound_count", G5_OneLobby.inst.transform);

            mCurFrame = 0;
        }
    }

    private void GoSeedMode()
    {
        mCurMode = Mode.Seed;

        mLineDlg.Init();
        mCurJoyDlg.Refresh();

        // Leaving a buy page releases its dialog, which stays allocated for reuse.
        if (null != mPotItemDlg)
            mPotItemDlg.Release();

        MyJoyLine line = JoySys.GetCurLine();
        mLineDlg.G5_joy_ui_bt_slot((JoySys.mCurLine % 3) * 4 + line.GetCurCharSlot() + 1);
    }

    public void G5_slotPot_ui_bt_exit()
    {
        GoSeedMode();
    }

    /// <summary>
    /// Same action as G5_joy_ui_bt_buyS, reached from a different button.
    /// </summary>
    public void G5_joy4_ui_bt_buyS()
    {
        G5_joy_ui_bt_buyS();
    }

    public void G5_joy_ui_bt_buyS()
    {
        mCurMode = Mode.Item;

        mLineDlg.Release();
        mCurJoyDlg.HideAllJoyDlg();

        CreateBuyPotPage(false);
    }

    public void G5_joy_ui_bt_buypot()
    {
        mCurMode = Mode.Pot;

        mLineDlg.Release();
        mCurJoyDlg.HideAllJoyDlg();

        CreateBuyPotPage(true);
    }

    /// <summary>
    /// The pot/item dialog is created once and kept; each entry starts it again at page 0, with the
    /// flag picking pots or items.
    /// </summary>
    private void CreateBuyPotPage(bool _IsPotMode)
    {
        if (null == mPotItemDlg)
            mPotItemDlg = new PotItemDlg(this);

        mPotItemDlg.mCurPage = 0;
        mPotItemDlg.Init(_IsPotMode);
    }

    private void SetJoyBuyInfo(string strFormat, string strName, int nPrice,
                               string strPrice, int nLevel, string strLevel)
    {
    }

    /// <summary>
    /// Removes at most one alarm of each of the four kinds for this line and slot; slot -1 matches
    /// only alarms stored with slot -1.
    /// </summary>
    public void DelAllAlarm(int nLine, int nSlot)
    {
        DelAlarm(JoyAlarm.EVENT.LACK, nLine, nSlot);
        DelAlarm(JoyAlarm.EVENT.GIFT, nLine, nSlot);
        DelAlarm(JoyAlarm.EVENT.LEVELUP, nLine, nSlot);
        DelAlarm(JoyAlarm.EVENT.MAXLEVEL, nLine, nSlot);
    }

    /// <summary>
    /// Drains the JoySys alarm queue completely. A NORMAL event clears that slot's alarms, and the
    /// other events are added with duplicates dropped. After each event, Seed mode refreshes the
    /// current-joy dialog and the alarm's line, while the other modes refresh only the current joy
    /// object.
    /// </summary>
    private void UpdateAlarms()
    {
        for (JoyAlarm arm = JoySys.PopAlarm(); null != arm; arm = JoySys.PopAlarm())
        {
            switch (arm.mEvent)
            {
                case JoyAlarm.EVENT.NORMAL:
                    DelAllAlarm(arm.mLine, arm.mCharSlot);
                    break;

                case JoyAlarm.EVENT.LACK:
                case JoyAlarm.EVENT.LEVELUP:
                case JoyAlarm.EVENT.MAXLEVEL:
                case JoyAlarm.EVENT.GIFT:
                    AddAlarm(arm);
                    break;
            }

            if (mCurMode == Mode.Seed)
            {
                mCurJoyDlg.Refresh();
                mLineDlg.RefreshLine(arm.mLine);  // 해당라인 갱신
            }
            else
            {
                mCurJoyDlg.RefreshObj();
            }
        }
    }

    /// <summary>
    /// True for any event kind on this line and slot.
    /// </summary>
    public bool HasAlarm(int nLine, int nCharSlot)
    {
        foreach (var v in mAlarms)
            if (v.mLine == nLine && v.mCharSlot == nCharSlot)
                return true;

        return false;
    }

    public bool HasAlarm(JoyAlarm.EVENT eEvent, int nLine, int nCharSlot)
    {
        foreach (var v in mAlarms)
            if (v.mEvent == eEvent && v.mLine == nLine && v.mCharSlot == nCharSlot)
                return true;

        return false;
    }

    /// <summary>
    /// Returns the first stored event for the slot other than LEVELUP, or NORMAL when there is
    /// none, so level-up notices never change what this returns.
    /// </summary>
    public JoyAlarm.EVENT GetAlarmEvent(int nLine, int nCharSlot)
    {
        foreach (var v in mAlarms)
            if (v.mLine == nLine && v.mCharSlot == nCharSlot && v.mEvent != JoyAlarm.EVENT.LEVELUP)
                return v.mEvent;

        return JoyAlarm.EVENT.NORMAL;
    }

    /// <summary>
    /// Each event kind, line and slot combination is stored at most once.
    /// </summary>
    private void AddAlarm(JoyAlarm arm)
    {
        // 동일한 알림이 있는지 체크
        foreach (var v in mAlarms)
            if (v.mEvent == arm.mEvent && v.mLine == arm.mLine && v.mCharSlot == arm.mCharSlot)
                return;

        // The dialog must exist before mAlarmList is used below, since the list is only assigned
        // when the dialog is made.
        if (null == mAlarmDlg)
            Create_AlarmDlgPrefab();

        MyJoyLine line = JoySys.GetLine(arm.mLine);
        IMyJoy joy = line.GetJoy(arm.mCharSlot);
        // With no joy in that slot the alarm is dropped and is not queued again.
        if (null == joy)
            return;

        // 알림 추가
        string msg = StringMgr.GetName(joy.mCode);
        switch (arm.mEvent)
        {
            case JoyAlarm.EVENT.LACK:
                msg += StringMgr.GetName(70000161);//은 사랑이 필요해요!!
                break;

            case JoyAlarm.EVENT.LEVELUP:
                msg += StringMgr.GetName(70000162);//이 레벨업 했어요!
                break;

            case JoyAlarm.EVENT.MAXLEVEL:
                msg += StringMgr.GetName(70000163);//이 성장했어요! 꽃은 이제 열매로~
                break;

            case JoyAlarm.EVENT.GIFT:
                msg += StringMgr.GetName(70000164);//선물을 받았어요!
                break;
        }

        GameObject btn = G5_OneLobby.inst.CreateObj("UI_data/prefab/scroll/G5_alram_ui_bt_list", G5_OneLobby.inst.transform);
        UIButton btnJoy = btn.GetComponent<UIButton>();
        // A click on the row calls OnJoyAlarmDown on the lobby object, which reads the selected
        // row's index.
        btnJoy.scriptWithMethodToInvoke = G5_OneLobby.inst;
        btnJoy.methodToInvoke = "OnJoyAlarmDown";

        btn.transform.GetChild(0).GetComponent<SpriteText>().Text = msg;

        // The list row and the mAlarms entry are added together so their indices stay matched.
        Show_AlarmButton(true);
        mAlarmList.AddItem(btn);
        mAlarms.Add(arm);
    }

    public void OnJoyAlarmDown()
    {
        if (null == mAlarmList)
            return;
        if(G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        // The selected row index is used directly as an index into mAlarms; anything past the end
        // is clamped to the last alarm.
        int nStart = mAlarmList.SelectedItem.Index;

        if (nStart >= mAlarms.Count)
            nStart = mAlarms.Count - 1;

        int nLine = mAlarms[nStart].mLine;
        // Jumps to the alarm's line and page (three lines a page), then selects its slot button
        // with the same four-per-line numbering as GoSeedMode.
        JoySys.mCurLine = nLine;
        mLineDlg.mCurPage = JoySys.mCurLine / 3;
        mLineDlg.Refresh();
        mCurJoyDlg.Refresh();
        mLineDlg.G5_joy_ui_bt_slot((nLine % 3) * 4 + mAlarms[nStart].mCharSlot + 1);
        Show_AlarmDlg(false);
    }

    private void DelAlarm(JoyAlarm arm)
    {
        DelAlarm(arm.mEvent, arm.mLine, arm.mCharSlot);
    }

    /// <summary>
    /// Finds the first alarm that matches on all three fields and removes it through the index
    /// overload; it does nothing if none matches.
    /// </summary>
    public void DelAlarm(JoyAlarm.EVENT eEvent, int nLine, int nCharSlot)
    {
        int i = 0;
        foreach (var v in mAlarms)
        {
            if (v.mEvent == eEvent && v.mLine == nLine && v.mCharSlot == nCharSlot)
            {
                DelAlarm(i);
                return;
            }
            ++i;
        }
    }

    private void DelAlarm(int n)
    {
        mAlarmList.RemoveItem(n, true);

        // 삭제후 정렬
        for (int i = n; i < mAlarmList.Count; ++i)
        {
            GameObject item = mAlarmList.GetItem(i).gameObject;
            UIButton btn = item.GetComponent<UIButton>();
        }

        mAlarms.RemoveAt(n);
        // When the last alarm goes, the alarm button is hidden and the changed-joy flag is
        // cleared.
        if (0 == mAlarms.Count)
        {
            Show_AlarmButton(false);
            GlobalMyInfo.m_bChangedJoy = false;
        }
    }

    public void SendCurJoyPacket()
    {
        IMyJoy myjoy = JoySys.GetCurLineJoy();
        MyPot mypot = JoySys.GetCurLinePot();

        int nPage = (byte)(JoySys.mCurLine / 9);
        int nSlot = (byte)(JoySys.mCurLine % 9);
        int joyCode = 0;
        REQ_REPRESENTATIVE_JOYPOT repRep = new REQ_REPRESENTATIVE_JOYPOT();
        if (null == myjoy)
        {
            joyCode = 0;
            ST<JoyNetMgr>.inst().SendREQ_REPRESENTATIVE_JOYPOT(repRep);
        }
        else
        {
            joyCode = myjoy.mCode;
            repRep.JoypotCode = (uint)myjoy.mCode;
            repRep.PotCode = (uint)mypot.mData.mCode;
            // Seeds send type 0 with their level and state, and any other joy sends type 1 with
            // only its codes.
            if (IMyJoy.Type.Seed == myjoy.GetJoyType())
            {
                repRep.Representative_Type = 0;
                MySeed tseed = (MySeed)myjoy;
                repRep.SeedLevel = (uint)(tseed.mLevel);
                repRep.SeedState = (uint)(tseed.mState);
            }
            else
            {
                repRep.Representative_Type = 1;
            }
            ST<JoyNetMgr>.inst().SendREQ_REPRESENTATIVE_JOYPOT(repRep);
        }

        ST<G5_NetMgr>.inst().add_SendPacketQ(ST<JoyNetMgr>.inst().SendREQ_SELECT_JOYPOT_INDEX, new int[] { nPage, nSlot, joyCode });
    }

    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        switch (_ReceivedPacket.GetPtcl())
        {
            // 조이팟 리스트
            case (ushort)pktTypeB.EVENT_JOYPOT_LIST_COMPLETED:
                StartScene();
                break;
            case (ushort)pktTypeB.ANS_BUY_JOYPOT_SEED:
                ANS_BUY_JOYPOT_SEED seed = new ANS_BUY_JOYPOT_SEED(ref _ReceivedPacket);
                // The packet lock is released before the result is checked, so a failed answer
                // still unlocks it.
                ST<G5_NetMgr>.inst().PacketUnLock((int)pktTypeB.JOYPOT_BUY_JOYPOT_SEED);
                if (0 == seed.AnsCode)
                {
                    GlobalMyInfo.m_nJoypotBuyCount++;
                    CheckGetEmblem();

                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO();
                    G5_OneLobby.inst.CreateObj("joypot_effect/jp_effect_apply", "G5_userSlot_ui_joy");

                    // The seed goes on the line chosen when the purchase began, not on whatever
                    // line is current now. Its code is a fixed base plus the line index.
                    JoySys.mCurLine = mLineDlg.mBuyingLine;
                    MyJoyLine line = JoySys.GetLine(JoySys.mCurLine);
                    // Char slot -1 with the (line % 3) * 4 button below selects the line's first
                    // button, as the slot formula gives for slot -1.
                    line.SetCurCharSlot(-1);
                    MySeed nseed = line.BuySeed(60000000 + JoySys.mCurLine);
                    mLineDlg.G5_joy_ui_bt_slot((JoySys.mCurLine % 3) * 4);
                    mCurJoyDlg.Refresh();
                    mLineDlg.RefreshCurLine();
                    // The seed's own state is sent before the representative and selection
                    // packets.
                    nseed.SendStatePacket();
                    SendCurJoyPacket();

                    JoySys.Update(true);

                    // 팝업
                    string buyMsg = StringMgr.GetDesc((int)StringTable._70000044/*새로운 씨앗이 생성됨*/)+"\n"
                                    + StringMgr.GetDesc((int)StringTable._70000105/*공유하기*/);
                        Show_SharePopup(true);
                        mPopupText.Text = buyMsg;
                }
                break;
            case (ushort)pktTypeB.ANS_BUY_JOYPOT_POT:
                ANS_BUY_JOYPOT_POT pot = new ANS_BUY_JOYPOT_POT(ref _ReceivedPacket);
                ST<G5_NetMgr>.inst().PacketUnLock((int)pktTypeB.JOYPOT_BUY_JOYPOT_POT);
                if (0 == pot.AnsCode)
                {
                    // The pot code is a fixed base plus the slot that was being bought on the pot
                    // page.
                    int nBuySlot = mPotItemDlg.mBuyingSlot;
                    PotData newPd = DataManager.GetPotData(60100000 + nBuySlot);
                    MyPot mp = JoySys.GetCurLinePot();
                    mp.Init(newPd.mCode);

                    mCurJoyDlg.ChangePot(nBuySlot);

                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO();
                    // 팝업
                    GlobalPopup.Popup((int)StringTable._70000044/*새로운 씨앗이 생성됨*/);
                    G5_OneLobby.inst.CreateObj("joypot_effect/jp_effect_apply", "G5_userSlot_ui_joy");
                }
                break;
            case (ushort)pktTypeB.ANS_BUY_JOYPOT_SPECIAL_ITEM:
                ANS_BUY_JOYPOT_SPECIAL_ITEM gem = new ANS_BUY_JOYPOT_SPECIAL_ITEM(ref _ReceivedPacket);
                ST<G5_NetMgr>.inst().PacketUnLock((int)pktTypeB.JOYPOT_BUY_JOYPOT_SPECIAL_ITEM);
                if (0 == gem.AnsCode)
                {
                    // The item code is a fixed base plus the buying slot, and the item's type
                    // picks the effect on the current line.
                    JoyItemData itemData = DataManager.GetJoyItemData(60200000 + mPotItemDlg.mBuyingSlot);
                    MyJoyLine curLine = JoySys.GetCurLine();
                    IMyJoy curJoy = JoySys.GetCurLineJoy();
                    switch (itemData.mType)
                    {
                        case JoyItemData.Type.MaxLevel:
                            // Alarms stored for slot -1 of this line are cleared before the seed
                            // is forced to max level.
                            DelAllAlarm(JoySys.mCurLine, -1);
                            ((MySeed)curJoy).ForceMaxLevel();
                            break;
                        case JoyItemData.Type.GoodChar:
                            curLine.ChangeCurChar(MySeed.LeftState.Good);
                            break;
                        case JoyItemData.Type.BadChar:
                            curLine.ChangeCurChar(MySeed.LeftState.Bad);
                            break;
                        case JoyItemData.Type.NormalChar:
                            curLine.ChangeCurChar(MySeed.LeftState.Normal);
                            break;
                    }
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO();
                    SendCurJoyPacket();

                    mCurJoyDlg.RefreshObj();   // 조이팟 갱신
                    G5_OneLobby.inst.CreateObj("joypot_effect/jp_effect_apply", "G5_userSlot_ui_joy");
                    // Counts another line whose characters all have a state, which CheckGetEmblem
                    // may turn into an emblem.
                    if ( JoySys.GetCurLine().IsAllHaveStateChar() )
                        GlobalMyInfo.m_nJoypotThreeCharPerLine++;
                    CheckGetEmblem();
                }
                break;
            case (ushort)pktTypeB.ANS_UPDATE_JOYPOT_CREATE_CHAR:
                ANS_UPDATE_JOYPOT_CREATE_CHAR mkChar = new ANS_UPDATE_JOYPOT_CREATE_CHAR(ref _ReceivedPacket);
                // JOYPOT_UPDATE_CURE is the lock JoyNetMgr set when it sent the create-char request.
                ST<G5_NetMgr>.inst().PacketUnLock((int)pktTypeB.JOYPOT_UPDATE_CURE);
                // 0 means the character was made; 2 means the line gets a fresh seed in place of
                // the old one; 5 shows only a popup.
                if (0 == mkChar.AnsCode)
                {
                    G5_OneLobby.inst.CreateObj("joypot_effect/jp_effect_apply", "G5_userSlot_ui_joy");
                    JoySys.GetCurLineSeed().CreateChar();

                    mCurJoyDlg.ShowJoyDlgOnly(CurJoyDlg.JoyDlg.Char);
                    MyJoyLine curLine = JoySys.GetCurLine();
                    mLineDlg.G5_joy_ui_bt_slot((JoySys.mCurLine % 3) * 4 + curLine.GetCurCharSlot() + 1);
                    mLineDlg.RefreshCurLine();
                    GlobalPopup.Popup(70000108);
                    
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
                    // Cash info is queued on the send queue here, while coin info is sent at once.
                    ST<G5_NetMgr>.inst().add_SendPacketQ(ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO);

                    GlobalMyInfo.m_nJoypotMakeCharCount++;
                    if (JoySys.GetCurLine().IsAllHaveStateChar() )
                        GlobalMyInfo.m_nJoypotThreeCharPerLine++;
                    CheckGetEmblem();
                }
                else if (2 == mkChar.AnsCode)
                {
                    GlobalPopup.Popup(70000214);
                    MyJoyLine curLine = JoySys.GetCurLine();
                    DelAllAlarm(JoySys.mCurLine, -1);
                    curLine.SetCurCharSlot(-1);
                    MySeed newSeed = curLine.BuySeed(60000000 + JoySys.mCurLine);
                    mCurJoyDlg.Refresh();
                    newSeed.SendStatePacket();
                    mLineDlg.RefreshCurLine();
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
                    ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO();
                }
                else if (5 == mkChar.AnsCode)
                {
                    GlobalPopup.Popup(70000244);
                }
                break;
            case (ushort)pktTypeB.ANS_DEL_JOYPOT_SEED:
                ANS_DEL_JOYPOT_SEED delSeed = new ANS_DEL_JOYPOT_SEED(ref _ReceivedPacket);
                ST<G5_NetMgr>.inst().PacketUnLock((int)pktTypeB.REQ_DEL_JOYPOT_SEED);
                break;
            case (ushort)pktTypeB.ANS_DEL_CHARACTER:
                ANS_DEL_CHARACTER delChar = new ANS_DEL_CHARACTER(ref _ReceivedPacket);
                ST<G5_NetMgr>.inst().PacketUnLock((int)pktTypeB.REQ_DEL_CHARACTER);
                break;
            case (ushort)pktTypeB.JUNGLE_CASH_INFO:
                ANS_JUNGLE_CASH_INFO cash = new ANS_JUNGLE_CASH_INFO(ref _ReceivedPacket);
                if (0 == cash.AnsCode)
                {
                    // A value beyond int range ends handling here without refreshing the display.
                    if (cash.Cash > int.MaxValue)
                        return;
                    RefreshCoinCash();
                }
                break;
            case (ushort)pktTypeB.JUNGLE_COIN_INFO:
                ANS_JUNGLE_COIN_INFO coin = new ANS_JUNGLE_COIN_INFO(ref _ReceivedPacket);
                if (0 == coin.AnsCode)
                {
                    if (coin.Coin > int.MaxValue)
                        return;
                    RefreshCoinCash();
                }
                break;
        }
    }

    //////////////////////////////////////////////////////////////////
    public void G5_joy_ui_bt_cancel()
    {
        mCurJoyDlg.HideAllJoyDlg();
    }

    public void G5_joy_ui_bt_charGift()
    {
        // The cast assumes the current joy is a character; a gift code of 0 means it has no gift
        // to send.
        MyChar mChar = (MyChar)JoySys.GetCurLineJoy();
        if (0 == mChar.GetGiftCode())
            return;

        // 선물 전송
        REQ_MY_SEND_JOYPOT_GIFT gift = new REQ_MY_SEND_JOYPOT_GIFT();
        // The line is addressed as page and slot, nine per page, the same as in SendCurJoyPacket.
        gift.JoypotPage = (byte)(JoySys.mCurLine / 9);
        gift.JoypotSlotIndex = (byte)(JoySys.mCurLine % 9);
        gift.GiftIndex = (uint)mChar.mCode;
        gift.GiftCode = (uint)mChar.GetGiftCode();

        ST<JoyNetMgr>.inst().SendREQ_MY_SEND_JOYPOT_GIFT(gift);
        GlobalMyInfo.m_bChangedGift = true;
        G5_OneLobby.inst.RefreshExclmataionMark();
        // The code must be saved before it is zeroed, and before Show_ShareGiftPopup, which
        // refuses to show while mFriendGift is 0.
        mFriendGift = mChar.GetGiftCode();  // 선물저장 - 친구창에서 콜백됨
        mChar.SetGiftCode(0);
        // 조이팟 로컬 갱신
        JoySys.PushAlarm(JoyAlarm.EVENT.NORMAL, JoySys.mCurLine, JoySys.GetCurLine().GetCurCharSlot());   // 알람 삭제

        // 선물 공유하기
        Show_ShareGiftPopup(true);
    }

    /// <summary>
    /// Accepting opens the friend list, whose pick goes to OnShareGiftFriendDown. Declining returns
    /// to the character dialog, offers a move to the gift box, and drops the held gift.
    /// </summary>
    private void OnShareGiftClosed(bool bRet)
    {
        if (bRet)
        {
            // 친구리스트 보이기
            ST<FriendList>.inst().Show(OnShareGiftFriendDown);
        }
        else
        {
            mCurJoyDlg.ShowJoyDlgOnly(CurJoyDlg.JoyDlg.Char);
            ST<FriendList>.inst().Hide();
            GlobalPopup.Popup(70000215/*선물이 보관함에 전달 되었습니다*/, ePopupStyle._YesNo, OnMoveToGiftBox);
            mFriendGift = 0;
        }
    }

    private void OnShareGiftFriendDown(FriendInfo SelFriend)
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        EVENT_SEND_CHAR_GIFT _Event = new EVENT_SEND_CHAR_GIFT();
        _Event.GiftNickName = SelFriend.Name;
        _Event.GiftMemberNo = SelFriend.MemberNo;
        // The code sent is the one saved in G5_joy_ui_bt_charGift; it is cleared at the end, so
        // one gift is shared only once.
        _Event.GiftCode = (uint)mFriendGift;

        ST<JoyNetMgr>.inst().SendEVENT_SEND_CHAR_GIFT(_Event);
        GlobalPopup.Popup(70000113/*메시지가 전송되었습니다.*/);

        mCurJoyDlg.ShowJoyDlgOnly(CurJoyDlg.JoyDlg.Char);
        Show_ShareGiftPopup(false);
        GlobalPopup.Popup(70000215/*선물이 보관함에 전달 되었습니다*/, ePopupStyle._YesNo, OnMoveToGiftBox);

        mFriendGift = 0;
    }

    private void OnMoveToGiftBox(bool _bRet)
    {
        if (false == _bRet)
            return;
        if(G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        Loading_Img.On(G5_OneLobby.inst.SetCurScene, G5_OneLobby.E_LOBBY_TYPE.GIFT);	// 선물상자로 이동
    }

    public void G5_joy_ui_bt_joyGlow()
    {
        IMyJoy joy = JoySys.GetCurLineJoy();
        if (null == joy)
            return;

        // Care is filled only while the left care value is below 0.8.
        if (mCurJoyDlg.GetLeftCareValue() >= 0.8f)
            return;

        MySeed seed = (MySeed)joy;
        seed.FillCare();
    }

    public void G5_joy_ui_bt_joy()
    {
        if (mCurMode == Mode.Seed)
            return;

        // From a buy page, returns to Seed mode and puts the current pot back in the current-joy
        // dialog.
        GoSeedMode();
        mCurJoyDlg.RestorePot();
    }

    public void G5_joy_ui_bt_alram()
    {
        if (null == mAlarmDlg)
            Create_AlarmDlgPrefab();

        Show_AlarmDlg(!mAlarmDlg.active);
    }

    public void G5_joy_ui_bt_down()
    {
        if(G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        // Paging goes to the line dialog in Seed mode, and otherwise to the pot/item dialog
        // created when a buy page opened.
        if (mCurMode == Mode.Seed)
            mLineDlg.PageDown();
        else
            mPotItemDlg.PageDown();
    }

    public void G5_joy_ui_bt_up()
    {
        if(G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        if (mCurMode == Mode.Seed)
            mLineDlg.PageUp();
        else
            mPotItemDlg.PageUp();
    }

    /// <summary>
    /// Replaces the shown emblem with entry mCurEmb of the last obtained emblems. The prefab path
    /// is built from its code and level. The emblem's button calls G5_joy_ui_dia_emblum on the
    /// lobby, so each click moves to the next one.
    /// </summary>
    void RefreshCurEmb()
    {
        G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
        int nEmbCode = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;
        mObtainedEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_" + nEmbCode + "_" + GlobalMyInfo.GetEmblemLevel(nEmbCode), m_btnEmblem.transform, new Vector3(-4.2f, 0, -0.3f));
        mObtainedEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
        mObtainedEmblem.GetComponent<UIButton>().methodToInvoke = "G5_joy_ui_dia_emblum";

        string EmbName = GlobalMyInfo.GetEmblemNameString(nEmbCode);
        string EmbInfo = GlobalMyInfo.GetEmblemDescString(nEmbCode, true);
        GameObject.Find("G5_joy_ui_emblumTxt0").GetComponent<SpriteText>().Text = EmbName;
        GameObject.Find("G5_joy_ui_emblumTxt1").GetComponent<SpriteText>().Text = EmbInfo;

        G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_emblem_get");
    }

    public void G5_joy_ui_dia_emblum()
    {
        // Moves to the next obtained emblem, and hides the emblem button after the last one.
        if (++mCurEmb >= GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count)
        {
            Show_EmblemButton(false);
        }
        else
        {
            RefreshCurEmb();
        }
    }

    public void CheckGetEmblem()
    {
        // The obtained list is rebuilt here; when it is empty the button is hidden, and otherwise
        // display starts at index 0.
        GlobalMyInfo.mMyEmblems.CheckObtainEmblem();
        if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
        {
            Show_EmblemButton(false);
        }
        else
        {
            Show_EmblemButton(true);
            mCurEmb = 0;
            RefreshCurEmb();
            GlobalMyInfo.m_bChangedEmblem = true;
        }
    }

    public void G5_joy_ui_bt_slotPot(int _Slot)
    {
        // Three pots per page: page 2, slot 1 gives index 7.
        int nIndex = mPotItemDlg.GetPotPage() * 3 + _Slot;
        mCurJoyDlg.ChangePot(nIndex);
        mPotItemDlg.ShowCurSlotObj(_Slot);
    }

    public void G5_joyShare_ui_bt_share()
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;
        // The seed-share popup stays open here; only the end button hides it.
        mLineDlg.OnShareSeedClosed(true);
    }

    public void G5_joyShare_ui_bt_end()
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;
        Show_SharePopup(false);
        mLineDlg.OnShareSeedClosed(false);
    }

    public void G5_joyShare_ui_bt_share2()
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;
        OnShareGiftClosed(true);
    }

    public void G5_joyShare_ui_bt_end2()
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;
        // The popup is hidden first, and then the decline path runs.
        Show_ShareGiftPopup(false);
        OnShareGiftClosed(false);
    }

    public void AfterJoySeedCare()
    {
        // Alarms created by the care action are pulled in before the seed time is redrawn.
        UpdateAlarms();
        mCurJoyDlg.RefreshSeedTime();
    }
}
