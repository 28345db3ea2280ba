/*
 * Shows the panel for the joy on the current line. The constructor finds every widget by name and
 * hides all four dialogs. Refresh then rebuilds the display object from JoySys's current line,
 * picks a single dialog by joy kind and seed level, fills in the seed timers, level bars or
 * character name, and replays any pending alarm. The delete and finish buttons open yes/no popups,
 * and the handlers send a request and clear local state before refreshing. mObj is owned here, and
 * SetAni, SetAlarm, OnSeedLevelUp, OnCreateChar, ChangePot and RestorePot all assume it is
 * non-null.
 */
using System;
using UnityEngine;

public class CurJoyDlg
{
    /// <summary>
    /// Indexes mJoyDlgs. Count only sizes the array, and ShowJoyDlgOnly rejects it.
    /// </summary>
    public enum JoyDlg
    {
        NoJoy = 0,
        Grow,
        MaxLevel,
        Char,
        Count
    }

    private G5_OneLobbyJoypot mJoyLobby;
    private GameObject[] mJoyDlgs = new GameObject[(int)JoyDlg.Count];
    private JoyObj mObj;
    private Transform mJoyParent;
    /// <summary>
    /// One bar per seed level. Bars below the current level are full, and the bar at the current
    /// level shows the experience rate.
    /// </summary>
    private UIProgressBar[] mSeedExps = new UIProgressBar[4];
    private UIProgressBar mSeedLeftCare;
    /// <summary>
    /// One label per growth index 0..2, written by RefreshSeedTime.
    /// </summary>
    private SpriteText[] mSeedLeftTimes = new SpriteText[3];
    private int mCurPage;
    private UIButton mBtnGrow, mBtnDeath, mBtnPrev;
    private SpriteText mJoyName;
    private UIButton mBtnBuyItem, mBtnBuyPot;


    public CurJoyDlg(G5_OneLobbyJoypot JoyLobby)
    {
        mJoyLobby = JoyLobby;

        // GameObject.Find returns null for inactive objects, so these lookups need the widgets
        // active at construction time, before the hides below.
        mJoyDlgs[(int)JoyDlg.NoJoy] = GameObject.Find("G5_joy_ui_dia_joy0_nojoypot");
        mJoyDlgs[(int)JoyDlg.Grow] = GameObject.Find("G5_joy_ui_dia_joy1_glow");
        mJoyDlgs[(int)JoyDlg.MaxLevel] = GameObject.Find("G5_joy_ui_dia_joy2_glowFinsh");
        mJoyDlgs[(int)JoyDlg.Char] = GameObject.Find("G5_joy_ui_dia_joy3_charFinsh");

        mJoyParent = GameObject.Find("G5_userSlot_ui_joy").transform;
        for (int i = 0; i < 4; i++)
        {
            mSeedExps[i] = GameObject.Find("G5_joyGlow_ui_prog_level" + i).GetComponent<UIProgressBar>();
        }
        mSeedLeftCare = GameObject.Find("G5_joyGlow_ui_prog_joy").GetComponent<UIProgressBar>();
        mSeedLeftTimes[0] = GameObject.Find("G5_time_ui_txtTime0").GetComponent<SpriteText>();
        mSeedLeftTimes[1] = GameObject.Find("G5_time_ui_txtTime1").GetComponent<SpriteText>();
        mSeedLeftTimes[2] = GameObject.Find("G5_time_ui_txtTime2").GetComponent<SpriteText>();

        SpriteText joyLine = GameObject.Find("G5_userSlot_ui_txt").GetComponent<SpriteText>();
        joyLine.Text = StringMgr.GetDesc(70000041);
        mBtnDeath = GameObject.Find("G5_joy_ui_bt_joyDeath").GetComponent<UIButton>();
        mBtnGrow = GameObject.Find("G5_joy_ui_bt_joyGlow").GetComponent<UIButton>();

        mJoyName = GameObject.Find("G5_joy_ui_txt_joyname").GetComponent<SpriteText>();
        mJoyName.Text = string.Empty;

        mBtnBuyItem = GameObject.Find("G5_joy_ui_bt_buyS").GetComponent<UIButton>();
        mBtnBuyPot = GameObject.Find("G5_joy_ui_bt_buypot").GetComponent<UIButton>();

        // Every dialog and both action buttons start hidden, so nothing shows until Refresh picks
        // a dialog.
        mJoyDlgs[(int)JoyDlg.NoJoy].SetActiveRecursively(false);
        mJoyDlgs[(int)JoyDlg.Grow].SetActiveRecursively(false);
        mJoyDlgs[(int)JoyDlg.MaxLevel].SetActiveRecursively(false);
        mJoyDlgs[(int)JoyDlg.Char].SetActiveRecursively(false);
        mBtnDeath.gameObject.SetActiveRecursively(false);
        mBtnGrow.gameObject.SetActiveRecursively(false);
        mBtnPrev = GameObject.Find("G5_joy_ui_bt_prevScene").GetComponent<UIButton>();
    }
    ~CurJoyDlg()
    {
        mJoyDlgs = null;
        mJoyParent = null;
        mSeedExps = null;
        mSeedLeftCare = null;
        mSeedLeftTimes = null;
        mBtnDeath = null;
        mBtnGrow = null;
        mJoyName = null;
        mBtnBuyItem = null;
        mBtnBuyPot = null;
        mBtnPrev = null;
    }

    /// <summary>
    /// Release runs before RefreshObj, so mObj is already null there and the old object is released
    /// only once. Each return path leaves exactly one dialog visible.
    /// </summary>
    public void Refresh()
    {
        Release();
        RefreshObj();

        MyJoyLine line = JoySys.GetCurLine();
        if (line.hasJoy() == false)
        {
            ShowJoyDlgOnly(JoyDlg.NoJoy);
            return;
        }

        IMyJoy joy = line.GetCurJoy();
        if (joy == null)
        {
            ShowJoyDlgOnly(JoyDlg.NoJoy);
            return;
        }

        // Level 4 is the top level. It shows the MaxLevel dialog with only the level bars, while
        // lower levels show Grow and the timers, which also refresh the bars.
        if ((int)joy.GetJoyType() == (byte)IMyJoy.Type.Seed)
        {
            if (((MySeed)joy).mLevel == 4)
            {
                ShowJoyDlgOnly(JoyDlg.MaxLevel);
                RefreshSeedLevelView((MySeed)joy);
            }
            else
            {
                ShowJoyDlgOnly(JoyDlg.Grow);
                RefreshSeedTime();
            }
        }
        else
        {
            // is char
            ShowJoyDlgOnly(JoyDlg.Char);
            mJoyName.Text = StringMgr.GetName(((MyChar)joy).mCode);
        }

        // 알람이 있으면 재생시켜준다.
        if (mJoyLobby.HasAlarm(JoySys.mCurLine, line.GetCurCharSlot()))
        {
            // This point is reached only when the line has a joy, so RefreshObj has just created
            // mObj.
            mObj.SetAlarm(true, mJoyLobby.GetAlarmEvent(JoySys.mCurLine, line.GetCurCharSlot()));
        }
    }

    /// <summary>
    /// Builds the display object from the current line's joy and pot under mJoyParent. With no joy
    /// it returns after releasing.
    /// </summary>
    public void RefreshObj()
    {
        if (mObj != null)
        {
            mObj.Release();
        }

        IMyJoy joy = JoySys.GetCurLineJoy();
        if (joy == null)
        {
            return;
        }

        MyPot pot = JoySys.GetCurLine().GetPot();
        mObj = JoyObj.CreateObj(joy, pot, mJoyParent);
    }

    public void Release()
    {
        if (mObj != null)
        {
            mObj.Release();
            mObj = null;
        }
    }
    /// <summary>
    /// No null check: this needs a prior successful RefreshObj or OnCreateChar.
    /// </summary>
    public void SetAni(int nAni)
    {
        mObj.SetAni(nAni);
    }

    public void OnSeedLevelUp(int nCharSlot)
    {
        MySeed seed = JoySys.GetCurLine().GetSeed();
        // Re-initialises the shown object with the line's seed and pot after a level-up.
        mObj.InitSeedPot(seed, JoySys.GetCurLine().GetPot(), mJoyParent);
    }

    public void SetAlarm(bool b, JoyAlarm.EVENT _Event)
    {
        mObj.SetAlarm(b, _Event);
    }

    public void OnCreateChar(int nCharSlot)
    {
        mObj.Release();
        // Replaces the shown object with a character object built from the code of the joy in the
        // given slot.
        mObj = new JoyObjChar();
        mObj.Init(JoySys.GetCurLineJoy(nCharSlot).mCode, mJoyParent);
    }

    public void ChangePot(int nShopSlot)
    {
        // The shop slot is offset by 60100000 to form the pot data key, so slot 2 reads key
        // 60100002. The cast throws unless mObj is a JoyObjSeedPot.
        PotData pd = DataManager.GetPotData(nShopSlot + 60100000);
        ((JoyObjSeedPot)mObj).ChangePot(pd.mCode);
    }

    public void RestorePot()
    {
        // Switches the preview back to the line's own pot, undoing ChangePot.
        MyJoyLine line = JoySys.GetCurLine();
        MyPot pot = line.GetPot();
        ((JoyObjSeedPot)mObj).ChangePot(pot.mData.mCode);
    }

    public JoyObj GetObj()
    {
        return mObj;
    }

    public void HideAllJoyDlg()
    {
        for (int i = 0; i < (int)JoyDlg.Count; i++)
        {
            mJoyDlgs[i].SetActiveRecursively(false);
        }
        // The previous-scene button is hidden together with the dialogs.
        mBtnPrev.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Passing Count logs an error and leaves everything hidden, including the previous-scene
    /// button.
    /// </summary>
    public void ShowJoyDlgOnly(JoyDlg dlg)
    {
        HideAllJoyDlg();
        if (dlg == JoyDlg.Count)
        {
            DebugMessageMgr.Log("ERROR :: ShowJoyDlgOnly ");
            return;
        }
        mJoyDlgs[(int)dlg].SetActiveRecursively(true);
        mBtnPrev.gameObject.SetActiveRecursively(true);
    }

    public void RefreshSeedTime()
    {
        // Returns early unless the current joy is a seed at level 0..3, because mLackCareMin is
        // indexed by level.
        IMyJoy joy = JoySys.GetCurLineJoy();
        if (joy == null)
        {
            return;
        }

        if ((int)joy.GetJoyType() != (byte)IMyJoy.Type.Seed)
        {
            return;
        }
        MySeed seed = (MySeed)joy;

        if (seed.mLevel < 0 || seed.mLevel >= 4)
        {
            return;
        }

        // The buttons only change while Grow is shown. Death appears in the LACK state and grow in
        // NORMAL, and any other state hides both.
        if (mJoyDlgs[(int)JoyDlg.Grow].active)
        {
            mBtnDeath.gameObject.SetActiveRecursively(
                (seed.mState == MySeed.STATE.LACK) ? true : false);

            mBtnGrow.gameObject.SetActiveRecursively(
                (seed.mState == MySeed.STATE.NORMAL) ? true : false);
        }

        // 돌봐줘야 하는 시간 표시
        DateTime finishCareDate = seed.mLastCareDate.AddMinutes(seed.mData.mLackCareMin[seed.mLevel]);
        // The care deadline is the last care time plus mLackCareMin[level], and the remaining time
        // is truncated to whole minutes and clamped at 0. For example, with a limit of 120 minutes
        // and care 90 minutes ago, 30 minutes remain.
        int leftCareMin = (int)finishCareDate.Subtract(JoySys.mCurServerDate).TotalMinutes;
        if (leftCareMin < 0) leftCareMin = 0;

        int totalMin = 0;
        // Indices 0 and 1 show a countdown while mLeftState is at or below the index. Index 2
        // always shows fixed white text, and a stage already passed shows red fixed text.
        for (int i = 0; i < 3; i++)
        {
            // 아기 or (어린이 블라블라 & 아직 성장안한넘) 은 시간을 표시
            if (i != 2 && (int)seed.mLeftState <= i)
            {
                int lifeMin = seed.GetLifeMin();
                // Remaining time is the stage's character minutes minus the seed's life minutes,
                // floored at 0.
                totalMin = seed.mData.mCharMin[i] - lifeMin;
                if (totalMin < 0)
                {
                    totalMin = 0;
                }

                int Minute = totalMin;

                // Splits minutes into days, hours and minutes. For example, 1565 gives 1 day,
                // leaving 125, which gives 2 hours and 5 minutes.
                int day = Minute / (24 * 60);
                Minute = Minute - (day * (24 * 60));

                int hour = Minute / 60;
                Minute = Minute - hour * 60;

                // A zero countdown shows the red fixed text instead of 0/0/0.
                if (day == 0 && hour == 0 && Minute == 0)
                {
                    mSeedLeftTimes[i].SetColor(Color.red);
                    mSeedLeftTimes[i].Text = StringMgr.GetName(70000225);
                }
                else
                {
                    mSeedLeftTimes[i].SetColor(Color.white);
                    // Each index uses its own format entry, 70000038 + i, filled with day, hour
                    // and minute.
                    mSeedLeftTimes[i].Text = string.Format(StringMgr.GetDesc(70000038 + i), day, hour, Minute);
                }
            }
            // 소녀 조각이 상태는 0
            else if (i == 2)
            {
                mSeedLeftTimes[i].SetColor(Color.white);
                mSeedLeftTimes[i].Text = StringMgr.GetName(70000226);
            }
            // 성장 안한 넘은 0
            else
            {
                mSeedLeftTimes[i].SetColor(Color.red);
                mSeedLeftTimes[i].Text = StringMgr.GetName(70000225);
            }
        }

        // The fraction of care time left, for example 30 / 120 = 0.25. GetLeftCareValue returns
        // this value.
        mSeedLeftCare.Value = (float)leftCareMin / (float)seed.mData.mLackCareMin[seed.mLevel];

        RefreshSeedLevelView(seed);
    }

    public void RefreshSeedLevelView(MySeed cSeed)
    {
        // Only acts while the lobby is in Seed mode.
        if (mJoyLobby.mCurMode != G5_OneLobbyJoypot.Mode.Seed)
        {
            return;
        }
        for (int i = 0; i < 4; ++i)
        {
            // Makes every bar visible. Bars below the level read 1 and the rest read 0.
            mSeedExps[i].Value = (i < cSeed.mLevel) ? 1 : 0;
            if (mSeedExps[i].gameObject.active == false)
            {
                mSeedExps[i].gameObject.SetActiveRecursively(true);
            }
        }
        // At level 4 all four bars are full, and no bar takes an experience rate because index 4
        // would be out of range.
        if (cSeed.mLevel < 4)
        {
            mSeedExps[cSeed.mLevel].Value = (float)cSeed.GetExpRate();
        }
    }

    public void G5_joy_ui_bt_delete()
    {
        // The popup callback runs OnDelSeed with the user's answer.
        GlobalPopup.Popup(70000115, ePopupStyle._YesNo, OnDelSeed);
    }

    public void G5_joy_ui_bt_delete_charfinsh()
    {
        GlobalPopup.Popup(70000116, ePopupStyle._YesNo, OnDelChar);
    }

    public void OnDelSeed(bool bRet)
    {
        if (bRet == false)
        {
            return;
        }

        if (G5_OneLobby.inst.IsPopup_by3GCheck()) return;

        MyJoyLine line = JoySys.GetCurLine();

        REQ_DEL_JOYPOT_SEED Req = new REQ_DEL_JOYPOT_SEED();
        Req.Page = (byte)(JoySys.mCurLine / 9);
        Req.Index = (byte)(JoySys.mCurLine % 9);
        ST<JoyNetMgr>.inst().SendREQ_DEL_JOYPOT_SEED(Req);

        line.ClearCurJoy();

        mJoyLobby.DelAllAlarm(JoySys.mCurLine, -1);
        Refresh();
        mJoyLobby.mLineDlg.Refresh();

        mJoyLobby.SendCurJoyPacket();
    }

    /// <summary>
    /// The joy code is read before ClearCurJoy. Alarms for the current character slot are removed,
    /// then the slot is cleared and the remaining characters are compacted before refreshing.
    /// </summary>
    public void OnDelChar(bool bRet)
    {
        if (bRet == false)
        {
            return;
        }

        if (G5_OneLobby.inst.IsPopup_by3GCheck()) return;

        MyJoyLine line = JoySys.GetCurLine();
        IMyJoy joy = line.GetCurJoy();

        REQ_DEL_CHARACTER Req = new REQ_DEL_CHARACTER();
        Req.Page = (byte)(JoySys.mCurLine / 9);
        Req.Index = (byte)(JoySys.mCurLine % 9);
        Req.DelCharacterCode = (uint)joy.mCode;
        ST<JoyNetMgr>.inst().SendREQ_DEL_CHARACTER(Req);


        mJoyLobby.DelAllAlarm(JoySys.mCurLine, line.GetCurCharSlot());
        line.ClearCurJoy();
        RearrangeChar(JoySys.mCurLine);

        Refresh();
        mJoyLobby.mLineDlg.Refresh();

        mJoyLobby.SendCurJoyPacket();
    }

    /// <summary>
    /// Shifts characters down into the earliest empty slot, recomputing that slot after each move.
    /// For example, [A, null, C] becomes [A, C, null]. A GIFT alarm on the moved character's old
    /// slot is pushed as NORMAL there and as GIFT at its new slot. Lines with no empty slot are
    /// left untouched.
    /// </summary>
    public void RearrangeChar(int nLine)
    {
        MyJoyLine line = JoySys.GetLine(nLine);
        if (line.GetEmptryCharSlot() == -1)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            MyChar c = line.GetChar(i);
            if (c == null)
            {
                continue;
            }
            int emptySlot = line.GetEmptryCharSlot();

            if (i < emptySlot)
            {
                continue;
            }

            line.ForceAddChar(c, emptySlot);
            line.ForceAddChar(null, i);

            if (mJoyLobby.HasAlarm(JoyAlarm.EVENT.GIFT, nLine, i))
            {
                JoySys.PushAlarm(JoyAlarm.EVENT.NORMAL, nLine, i);
                JoySys.PushAlarm(JoyAlarm.EVENT.GIFT, nLine, emptySlot);
            }
        }
    }

    public void G5_joy_ui_bt_joyfinsh()
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck()) return;

        // The seed's left state is recalculated before the confirmation.
        JoySys.GetCurLineSeed().CalcLeftState();

        // The seed data key is 60000000 plus the line number, and its mCharCoin is formatted into
        // the confirmation text.
        SeedData sd = DataManager.GetSeedData(60000000 + JoySys.mCurLine);
        string text = string.Format(StringMgr.GetDesc(70000107), sd.mCharCoin);

        GlobalPopup.Popup(text, ePopupStyle._YesNo, OnFinish);
    }

    /// <summary>
    /// On "yes", and when the 3G check returns false, drops all alarms on the line and sends the
    /// create-character request. Unlike the delete handlers, it does no local clear or Refresh.
    /// </summary>
    public void OnFinish(bool bRet)
    {
        if (bRet == false)
        {
            return;
        }

        if (G5_OneLobby.inst.IsPopup_by3GCheck()) return;

        mJoyLobby.DelAllAlarm(JoySys.mCurLine, -1);

        REQ_UPDATE_JOYPOT_CREATE_CHAR Req = new REQ_UPDATE_JOYPOT_CREATE_CHAR();
        Req.Page = JoySys.mCurLine / 9;
        Req.Slot_Index = (byte)(JoySys.mCurLine % 9);
        ST<JoyNetMgr>.inst().SendREQ_UPDATE_JOYPOT_CREATE_CHAR(Req);

        mJoyLobby.SendCurJoyPacket();
    }

    public float GetLeftCareValue()
    {
        return mSeedLeftCare.Value;
    }
}
