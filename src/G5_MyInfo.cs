/*
 * Drives the lobby panel that shows the player's level icon, cash, coin, level or rank text, the
 * current joy and pot display, and a dart countdown. The constructor creates the panel, caches its
 * children and then hides it. Show(true) reactivates the panel and calls Refresh, which rebuilds
 * the level icon and calls RefreshJoy. UpdateDartTime adds up frame time on each call and updates
 * the countdown at most once per accumulated second. All values are read from GlobalMyInfo and
 * JoySys, so the panel changes only when it is refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//나의 스텟 가지고 있는 얘.
//패널
public class G5_MyInfo
{
    private float mDartCheckTime;
    private GameObject mDlg;
    private Transform mJoypotParent;
    private int mLastLevel;
    private GameObject mLevel;
    private Transform mLevelParent;
    private SpriteText mTxtCash;
    private SpriteText mTxtCoin;
    private SpriteText mTxtLevel;
    private SpriteText mTxtDartTime;
    public JoyObj mJoy;
    private GameObject DartEffect;
    private enum_DartTextState mDartTextState;

	/// <summary>
	/// 레벨업 연출하기 위해서
	/// </summary>
    private Queue<byte> m_qRefreshQ = new Queue<byte>();

    public G5_MyInfo()
    {
        // If the panel fails to load, construction stops here and the cached fields stay null;
        // Show then does nothing because it checks mDlg.
        mDlg = G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/G5_panel/", "G5_grademoney", "UIpanalmgr");

        if (mDlg == null)
            return;

        // The child lookups run while the new panel is still active, because GameObject.Find
        // returns only active objects; that is why Show(false) comes last.
        mJoypotParent = GameObject.Find("G5_grademoney_ui_joy").transform;
        mLevelParent = GameObject.Find("G5_grademoney_ui_sta_grade").transform;

        mTxtCash = GameObject.Find("G5_grademoney_ui_txt_cash").GetComponent<SpriteText>();
        mTxtCoin = GameObject.Find("G5_grademoney_ui_txt_coin").GetComponent<SpriteText>();
        mTxtLevel = GameObject.Find("G5_grademoney_ui_txt_lv").GetComponent<SpriteText>();
        mTxtDartTime = GameObject.Find("G5_grademoney_ui_dartTime").GetComponent<SpriteText>();
        DartEffect = GameObject.Find("jp_button");

        DartEffect.SetActiveRecursively(false);
        mDartTextState = enum_DartTextState.enum_DartCounting;
        mDartCheckTime = 0.0f;

        Show(false);
    }

    /// <summary>
    /// 조이팟 갱신 
    /// </summary>
    public void Refresh()
    {
        // Because Find sees only active objects, Refresh does nothing while the panel is hidden;
        // Show(true) activates the panel before calling Refresh.
        if (GameObject.Find("G5_grademoney") == null) return;

        // 레벨 스프라이트 갱신
        if (mLevel != null)
        {
            // The previous icon is destroyed first, so repeated refreshes don't stack icons under
            // mLevelParent.
            G5_OneLobby.inst.DestroyObj(mLevel);
            mLevel = null;
        }

        mLevel = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_" + GlobalMyInfo.nLevel, mLevelParent, Vector3.zero);

        RefreshJoy(); // 조이팟도 같이 갱신

        mTxtCash.Text = string.Format("{0}", GlobalMyInfo.m_nCash);
        mTxtCoin.Text = string.Format("{0}", GlobalMyInfo.m_nCoin);

        // Type 0 shows the zero-based level plus one (nLevel 4 reads "Lv.5"). Types 1 and 2 show
        // the relative class rank as a percentage or as a number. Any other type leaves the old
        // text.
        if (GlobalMyInfo.m_LevelType == 0)
        {
            mTxtLevel.Text = string.Format("Lv.{0}", GlobalMyInfo.nLevel + 1);
        }
        else if (GlobalMyInfo.m_LevelType == 1)
        {
            mTxtLevel.Text = string.Format("god.{0}%", GlobalMyInfo.m_nRelativeClassRank);
        }
        else if (GlobalMyInfo.m_LevelType == 2)
        {
            mTxtLevel.Text = string.Format("no.{0}", GlobalMyInfo.m_nRelativeClassRank);
        }

        if (GlobalMyInfo.mDartCount > 0)
        {
            DartEffect.SetActiveRecursively(true);
        }
        else
        {
            DartEffect.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// 조이팟 오브젝트 갱신 - 현재 자석, 현재 팟
    /// </summary>
    public void RefreshJoy()
    {
        // The old joy object is released before a new one is built, so only one lives under
        // mJoypotParent.
        if (mJoy != null)
        {
            mJoy.Release();
            mJoy = null;
        }

        IMyJoy magnet = JoySys.GetCurLineJoy();
        // 조이는 있으나 팟이 없을수는 없다.
        if (magnet == null)
        {
            // With no current joy an empty joy object is still created, so mJoy is non-null after
            // RefreshJoy.
            mJoy = JoyObj.CreateObj(null, null, mJoypotParent.transform);
        }
        else
        {
            MyPot pot = JoySys.GetCurLinePot();

            mJoy = JoyObj.CreateObj(magnet, pot, mJoypotParent.transform);
            
            // 알람 갱신
            if (magnet.GetJoyType() == IMyJoy.Type.Seed)
            {
                MySeed seed = (MySeed)magnet;
                if (seed.mState == MySeed.STATE.LACK)
                {
                    mJoy.SetAlarm(true, JoyAlarm.EVENT.LACK);
                }
                else if (seed.mState == MySeed.STATE.MAXLEVEL)
                {
                    mJoy.SetAlarm(true, JoyAlarm.EVENT.MAXLEVEL);
                }
                else
                {
                    mJoy.SetAlarm(false, JoyAlarm.EVENT.NORMAL);
                }
            }
            else if (magnet.GetJoyType() == IMyJoy.Type.Char)
            {
                MyChar chr = (MyChar)magnet;
                int nEvent = chr.GetGiftCode();
                if (nEvent != 0)
                {
                    mJoy.SetAlarm(true, JoyAlarm.EVENT.GIFT);
                }
                else
                {
                    mJoy.SetAlarm(false, JoyAlarm.EVENT.NORMAL);
                }
            }
        }

        G5_OneLobby.inst.RefreshExclmataionMark();

    }

    // 조이 표정등 애니메이션
    public void SetJoyPotAni(JoyObjChar.Ani _index)
    {
        // 해당 조이의 포트레이트를 Animation 시킨다.
        mJoy.SetAni((int)_index);
    }

    // 조이팟의 표정
    // 조작은 인게임에서만 이루어지므로 여기서 콜하는건 불가능하다.
    // 따라서 다른 곳에서 콜 했을때 bool값으로 결과를 반환해주면 되겠다.
    public void JoypotSmile(bool b)
    {
        // true picks Win or Lose from the last multiplayer result; false returns to Normal.
        if (b)
        {
            if (GlobalMyInfo.m_IsMultiWin)
                SetJoyPotAni(JoyObjChar.Ani.Win);
            else
                SetJoyPotAni(JoyObjChar.Ani.Lose);
        }
        else
        {
            SetJoyPotAni(JoyObjChar.Ani.Normal);
        }
    }

    // 1초마다 갱신시키기
    public void UpdateDartTime()
    {
        mDartCheckTime += Time.deltaTime;

        if(mDartCheckTime < 1.0f)
        {
            return;
        }
        else
        {
            // Subtracting one second keeps the leftover fraction: a 1.3 s frame leaves 0.3 s
            // toward the next tick.
            mDartCheckTime -= 1.0f;
        }

        if (GlobalMyInfo.mDartCount > 0)
        {
            mDartTextState = enum_DartTextState.enum_DartReady;
        }
        else
        {
            mDartTextState = enum_DartTextState.enum_DartCounting;
        }

        switch(mDartTextState)
        {
            case enum_DartTextState.enum_DartOffline:
                mTxtDartTime.Text = "offline";
                mTxtDartTime.SetColor(Color.red);
                DartEffect.SetActiveRecursively(false);
                break;
            case enum_DartTextState.enum_DartReady:
                mTxtDartTime.Text = "READY";
                mTxtDartTime.SetColor(Color.yellow);
                DartEffect.SetActiveRecursively(true);
                break;
            case enum_DartTextState.enum_DartCounting:
                mTxtDartTime.SetColor(Color.white);

                // This is the number of seconds left out of 3600. With 3000 seconds passed, 600
                // remain and the text reads "10:00"; at exactly 0 it switches to READY.
                int Minute = 3600 - GlobalMyInfo.mDartThrow_PassedTimeSec;

                int min = Minute / 60;
                int sec = Minute - (min * 60);

                mTxtDartTime.Text = string.Format("{0:00}:{1:00}", min, sec);
                DartEffect.SetActiveRecursively(false);

                if(Minute == 0)
                {
                    mTxtDartTime.Text = "READY";
                    mTxtDartTime.SetColor(Color.yellow);
                    DartEffect.SetActiveRecursively(true);
                }
                break;
            default:
                break;
        }

    }

    public void Show(bool b)
    {
        if (mDlg == null)
            return;

        mDlg.SetActiveRecursively(b);

        if (b)
        {
            Refresh();
        }
    }
}
