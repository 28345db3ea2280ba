/*
 * Tracks one line's growing seed and the up to three characters it turns into, and advances the
 * seed's growth against a server clock. MyJoyLine owns at most one MySeed, a three-slot character
 * array and a pot. mCurCharSlot selects the current entry, and -1 means the seed. MySeed gains
 * experience over time in Update and falls into a lack state when care is overdue. It reports
 * changes through JoySys alarms and server packets. On CreateChar it hands back to its line, which
 * drops the seed and stores a MyChar whose code depends on the seed's age band.
 */
using UnityEngine;
using System;

public class MyJoyLine
{
	/// <summary>
	/// Line index. The seed code for this line is 60000000 plus this value, which ChangeCurChar
	/// relies on.
	/// </summary>
	private int 		mLine;
	private MySeed		mSeed;
	/// <summary>
	/// Current selection: -1 selects the seed, and 0 to 2 select a character slot.
	/// </summary>
	private int			mCurCharSlot = 0;		
	/// <summary>
	/// Fixed at three slots, and most loops below hard-code 3, so the size must stay 3.
	/// </summary>
	private MyChar[]	mChars		= new MyChar[3];
	private MyPot		mPot		= new MyPot();

	public MyJoyLine(int nShopSlot)
	{
		mLine = nShopSlot;
	}

	/// <summary>
	/// True when either the seed or any character slot is present.
	/// </summary>
	public bool hasJoy()
	{
		if (mSeed != null)
			return true;
		for (int i = 0; i < 3; ++i)
		{
			if (mChars[i] != null)
				return true;
		}
		return false;
	}

	public void RegisterPhoneAlarm()
	{
		if (mSeed != null)
			mSeed.RegisterPhoneAlarm();
	}

	/// <summary>
	/// Code 0 selects the seed if one exists, otherwise the first empty slot. A non-zero code
	/// selects the seed when its code matches, otherwise the first slot whose character has that
	/// code. When nothing matches, for example code 0 with all three slots full, mCurCharSlot keeps
	/// its old value.
	/// </summary>
	public void SetCurCharByCode(int nCode)
	{
		if (nCode == 0)			// None
		{
			if (mSeed != null)
				mCurCharSlot = -1;
			else
			{
				for (int i = 0; i < 3; ++i)
				{
					if(mChars[i] == null)
					{
						mCurCharSlot = i;
						break;
					}
				}
			}
		}
		else
		{
			if (mSeed != null && mSeed.mCode == nCode)
				mCurCharSlot = -1;
			else
			{
				for (int i = 0; i < 3; ++i)
				{
					if(mChars[i] != null &&  mChars[i].mCode == nCode)
					{
						mCurCharSlot = i;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces any existing seed without checking. The new seed gets slot -1 and derives its line
	/// from nSeedCode minus 60000000, not from mLine.
	/// </summary>
	public MySeed BuySeed(int nSeedCode)
	{
		mSeed = new MySeed(-1);
		mSeed.Init(nSeedCode, this);
		return mSeed;
	}

	public bool HasSeed()
	{
		return (GetSeed() != null);
	}

	public bool HasChar()
	{
		// [배열 없애지 말아주셈]
		for(int i = 0 ; i < 3; ++i)
		{
			if(mChars[i] != null)
				return true;
		}
		return false;
	}

	/// <summary>
	/// An out-of-range index is logged and gives false instead of throwing.
	/// </summary>
	public bool HasChar(int nChar)
	{
		if (nChar < 0 || nChar >= mChars.Length)
		{
			DebugMessageMgr.Log("ERROR :: HasChar ");
			return false;
		}
		return (mChars[nChar] != null);
	}

	public MySeed GetSeed()
	{
		return mSeed;
	}
	
	/// <summary>
	/// Only the seed changes over time; characters are not updated from here.
	/// </summary>
	public void Update(DateTime dateCur, DateTime datePrev)
	{
		if(mSeed != null)
		{
			mSeed.Update(dateCur, datePrev);
		}
	}

	/// <summary>
	/// Requires a seed, because mSeed is dereferenced first. The character code is taken from the
	/// seed's current age band before the seed is dropped. The seed is cleared even when all slots
	/// are full; in that case null is returned and mCurCharSlot is left at -1.
	/// </summary>
	public MyChar CreateChar()
	{
		int		nCharCode = mSeed.GenerateCharCode();

		mSeed = null;
		mCurCharSlot = GetEmptryCharSlot();
		if(mCurCharSlot < 0 || mCurCharSlot >= mChars.Length)
		{
			DebugMessageMgr.Log("ERROR :: CreateChar ");
			return null;
		}

       MyChar c = new MyChar(nCharCode, mCurCharSlot);
		mChars[mCurCharSlot] = c;
		return mChars[mCurCharSlot];
	}
	
	public MyChar ChangeCurChar(MySeed.LeftState eState)
	{
        SeedData pData = DataManager.GetSeedData(mLine + 60000000);

        MyChar c = new MyChar(pData.mCharCode[(int)eState], mCurCharSlot);
        c.SetGiftCode(mChars[mCurCharSlot].GetGiftCode());
        mChars[mCurCharSlot] = c;

		return mChars[mCurCharSlot];
	}

	/// <summary>
	/// Removes whichever entry is selected; the selection itself is not moved.
	/// </summary>
	public void ClearCurJoy()
	{
		if(mCurCharSlot == -1)
		{
			mSeed = null;
			return;
		}

		mChars[mCurCharSlot] = null;
	}

	public void	Clear()
	{
		mSeed = null;
	    for (int i = 0; i<3; i++)
	        mChars[i] = null;
	    // Resets the pot to a fixed pot code rather than leaving it empty.
	    mPot.Init(60100000);
	}

	/// <summary>
	/// Returns the lowest free index, or -1 when all three slots are taken.
	/// </summary>
	public int GetEmptryCharSlot()
	{
		for(int i = 0 ; i < 3; ++i)
		{
			if(mChars[i] == null)
			{
				return i;
			}
		}
		return -1;
	}

    /// <summary>
    /// Fills the lowest free slot and never overwrites. Returns null when the line is full.
    /// </summary>
    public MyChar ForceAddChar(int nCharCode)
	{
		int		nEmpty = GetEmptryCharSlot();
		if(nEmpty == -1)		return null;
		MyChar c = new MyChar(nCharCode, nEmpty);
		mChars[nEmpty] = c;
		return c;
	}

	/// <summary>
	/// Rejects -1 and any value from 3 up; an occupied slot is overwritten.
	/// </summary>
	public MyChar ForceAddChar(int nCharCode, int nSlot)
	{
		if(nSlot == -1 || nSlot >= 3)
			return null;

		MyChar c = new MyChar(nCharCode, nSlot);
		mChars[nSlot] = c;
		return c;
	}

	public void ForceAddChar(MyChar c, int nSlot)
	{
		if(nSlot == -1 || nSlot >= 3)
		{
			return;
		}

		mChars[nSlot] = c;
	}

	/// <summary>
	/// An out-of-range selection is logged and reset to -1 here, so this getter can change state.
	/// It then returns the seed for -1, or the slot's character; either may be null.
	/// </summary>
	public IMyJoy GetCurJoy()
	{
        // 예외 100%
        if (mCurCharSlot < -1 || mCurCharSlot >= mChars.Length)
		{
			DebugMessageMgr.Log("ERROR :: GetCurJoy ");
            mCurCharSlot = -1;
		}

        // 성이
        if (mCurCharSlot == -1)
            return mSeed;

        // 캐릭터
		IMyJoy	m = mChars[mCurCharSlot];
		return m;
	}

	public int GetCurCharSlot()
	{
		return mCurCharSlot;
	}
	
	public void SetCurCharSlot(int nSlot)
	{
		mCurCharSlot = nSlot;
	}

    /// <summary>
    /// Unlike GetCurJoy, an out-of-range slot falls back to the seed without logging or changing
    /// the selection.
    /// </summary>
    public IMyJoy GetJoy(int nSlot)
    {
        if (nSlot < -1 || nSlot >= mChars.Length)
            return mSeed;

        // 성이
        if (nSlot == -1)
            return mSeed;

        // 캐릭터
        return mChars[nSlot];
    }



	/// <summary>
	/// No range check, so nSlot must be 0 to 2.
	/// </summary>
	public MyChar GetChar(int nSlot)
	{
		return mChars[nSlot];
	}
	
	/// <summary>
	/// True only when all three slots are filled and no two characters share a code; the pairs
	/// (0,1), (0,2) and (1,2) are compared. Codes 5, 7, 5 give false.
	/// </summary>
	public bool IsAllHaveStateChar()
	{
		bool	bRet = true;
		for(int i = 0 ; i < 3-1; ++i)
		{
			if(mChars[i] == null || !bRet)
			{
				bRet = false;
				break;
			}

			for(int j = i+1; j < 3; ++j)
			{
				if(mChars[j] == null)
				{
					bRet = false;
					break;
				}

				if(mChars[i].mCode == mChars[j].mCode )
				{
					bRet = false;
					break;
				}
			}
		}
		return bRet;
	}

	public int GetCharCount()
	{
		int		count = 0;
		for(int i = 0 ; i < mChars.Length; ++i)
		{
			if(mChars[i] != null)
			{
				count++;
			}
		}

		return count;
	}

	public void Save(System.IO.BinaryWriter Bw)
	{
	}
	public void Load(System.IO.BinaryReader Br)
	{
	}

	/// <summary>
	/// Returns the pot created with the line; its mData stays null until Init is called.
	/// </summary>
	public MyPot GetPot()
	{
		if(mPot == null)
			return null;
		return mPot;
	}
}

/// <summary>
/// Seed with a level from 0 to 4 (4 is max), experience, a care state, and an age band that decides
/// which character it becomes.
/// </summary>
public class MySeed : IMyJoy
{
	/// <summary>
	/// Table row for this seed. mExp, mLackCareMin and mCareCoin are indexed by level; mCharCode is
	/// indexed by LeftState, with mCharMin holding the band bounds.
	/// </summary>
	public SeedData		mData;

	public int			mLine;
	public int			mLevel;
    public int          mExp;

    public STATE mState;
	public LeftState	mLeftState;
	
	public DateTime		mLastCareDate;			// Life의 리프레쉬 시간임.

	/// <summary>
	/// Set once in Init. GetLifeMin counts the age band from here, not from the last care.
	/// </summary>
	public DateTime		mStartDate;



	private MyJoyLine	mLines;

	/// <summary>
	/// Effect paths indexed by level 0 to 3 in CareComplete.
	/// </summary>
	private string[]	m_EffectName;

	
	public MySeed(int nCharSlot)
	{
		mCharSlot	= nCharSlot;

        m_EffectName = new string[4];
        m_EffectName[0] = "joypot_effect/jp_effect_sun";
        m_EffectName[1] = "joypot_effect/jp_effect_rain";
        m_EffectName[2] = "joypot_effect/jp_effect_vita";
        m_EffectName[3] = "joypot_effect/jp_effect_play";
	}

	/// <summary>
	/// Must run before Update or any call that reads mData, since mData is loaded here. Both dates
	/// start at the current server date, so the age timer and the care timer begin together.
	/// </summary>
	public void Init(int nCode, MyJoyLine pJoypots)
	{
	    mCode = nCode;
		mLine = nCode - 60000000;
		mLines = pJoypots;

        mData = DataManager.GetSeedData(mCode);

		mStartDate = mLastCareDate = JoySys.mCurServerDate;
		mLevel = 0;
        mExp = 0;
		mState = STATE.NORMAL;

		CalcLeftState();
	}

	public override IMyJoy.Type GetJoyType()
	{
		return IMyJoy.Type.Seed;
	}
    
	/// <summary>
	/// Sets level and state but leaves mExp unchanged; each call pushes a MAXLEVEL alarm.
	/// </summary>
	public void ForceMaxLevel()
	{
		mLevel = 4;
		mState = STATE.MAXLEVEL;
		JoySys.PushAlarm(JoyAlarm.EVENT.MAXLEVEL, mLine, mCharSlot);
	}

	/// <summary>
	/// mData.mExp holds cumulative thresholds, and the level becomes one more than the highest
	/// index reached. With thresholds 10, 30, 60, 100 and exp 35, indices 0 and 1 pass, giving
	/// level 2; exp 100 gives 4 and calls ForceMaxLevel.
	/// </summary>
	public void ForceExp(int nExp)
	{
        mExp = nExp;
        for (int i = 0; i < 4; i++)
        {
            if (mExp >= mData.mExp[i])
                mLevel = i + 1;
        }
        if (mLevel >= 4)
            ForceMaxLevel();
	}
    
	/// <summary>
	/// Experience grows by one point per 10 minutes since the last care, counted only up to
	/// dateFillStart. The gain is the total at CurDate minus the total at PrevDate. With lack after
	/// 60 minutes and care at 12:00, prev 12:25 and cur 12:47 give totals 2 and 4, a gain of 2.
	/// With cur at 13:20 the cap gives 6, a gain of 4.
	/// </summary>
	public override void Update(DateTime CurDate, DateTime PrevDate)
	{
		if(mState == STATE.MAXLEVEL)
		{
			return;
		}

		if(mState == STATE.NORMAL)
		{
		    // Guards the level index into mLackCareMin.
		    if (mLevel < 0 || mLevel >= mData.mLackCareMin.Length)
		    {
			    DebugMessageMgr.Log("ERROR ::  Update");
			    return;
		    }

            DateTime dateFillStart = mLastCareDate.AddMinutes(mData.mLackCareMin[mLevel]);
		    DateTime	tempMin = TpUtil.min(PrevDate, dateFillStart);
		    
		    double	prevElapsedMin = tempMin.Subtract(mLastCareDate).TotalMinutes;
            int prevExp = (int)prevElapsedMin / 10;
		    // Clamped at 0 when PrevDate lies before the last care.
		    if(prevExp < 0)		prevExp = 0;		
   
		    tempMin = TpUtil.min(CurDate, dateFillStart);
            int curTotalMin = (int)tempMin.Subtract(mLastCareDate).TotalMinutes;
            int curTotalExp = curTotalMin / 10;
            int passedExp = (curTotalExp - prevExp);

		    if(passedExp > 0)
		    {
			    // 한칸씩 올리는게 아니라 몽땅.
                mExp += passedExp;

				// Complete Star
				if(mExp >= mData.mExp[mLevel])
				{
					// At most one level per call, even if mExp passes several thresholds at once.
					mLevel += 1;

					if(mLevel >= 4)
					{
						ForceMaxLevel();
					}
					else
					{
						JoySys.PushAlarm(JoyAlarm.EVENT.LEVELUP, mLine, mCharSlot );
					}
				}
                // Reports the new level and exp to the server after any gain, including a level
                // change.
                REQ_UPDATE_JOYPOT_EXP pUpdateExp = new REQ_UPDATE_JOYPOT_EXP();
                pUpdateExp.Page = mLine / 9;
                pUpdateExp.Slot_Index = (byte)(mLine % 9);
                pUpdateExp.Level = (byte)mLevel;
                pUpdateExp.Exp = (byte)mExp;
                ST<JoyNetMgr>.inst().SendREQ_UPDATE_JOYPOT_EXP(pUpdateExp);
		    }

			// Fill
			if(mLevel != 4 && CurDate.CompareTo(dateFillStart) >= 0)
			{
				// An overdue seed stops gaining exp until CareComplete sets it back to NORMAL. The
				// alarm and the state packet go out only once, because later calls skip the NORMAL
				// branch.
				mState = STATE.LACK;
				JoySys.PushAlarm(JoyAlarm.EVENT.LACK, mLine, mCharSlot );
				SendStatePacket();
			}
		}
        // The age band is recalculated in NORMAL and LACK; MAXLEVEL returned early above.
        CalcLeftState();
	}

    /// <summary>
    /// Relies on mLeftState being current, as set by CalcLeftState or ForceCreateChar.
    /// </summary>
    public int GenerateCharCode()
    {
        return mData.mCharCode[(int)mLeftState];
    }

	public void		RegisterPhoneAlarm()
	{
		if(mState == STATE.MAXLEVEL)
		{
			return;
		}

		if(mState == STATE.NORMAL)
		{
		    if (mLevel < 0 || mLevel >= mData.mLackCareMin.Length)
		    {
			    DebugMessageMgr.Log("ERROR ::  Update RegisterPhoneAlarm");
			    return;
		    }

            DateTime dateLack = mLastCareDate.AddMinutes(mData.mLackCareMin[mLevel]);
		}

	}

	/// <summary>
	/// Gives progress within the current level's band. With thresholds 10, 30, 60, 100 and exp 35
	/// at level 2: (35 - 30) / (60 - 30) ≈ 0.17. Level 4 returns 1.
	/// </summary>
	public float		GetExpRate()
	{
		if(mLevel < 4)
		{
			// 레벨 0
			if(mLevel == 0)
			{
				return (float)mExp / mData.mExp[mLevel];
			}

			// 레벨 1, 2, 3
            int     NowLevelNeedExp = mExp - mData.mExp[mLevel - 1];
            int     NextLevelNeedExp = mData.mExp[mLevel] - mData.mExp[mLevel-1];

            return (float)NowLevelNeedExp / NextLevelNeedExp;
		}

		return 1.0f;
	}

	/// <summary>
	/// Compares coins with the current level's care cost and shows a popup when the player is
	/// short. On success it only sends the NORMAL state request; mState and mLastCareDate are
	/// changed by CareComplete, not here.
	/// </summary>
	public bool			FillCare()
	{
        if (GlobalMyInfo.m_nCoin < mData.mCareCoin[mLevel])
        {
            GlobalPopup.Popup(70000229);
            return false;
        }

        REQ_UPDATE_JOYPOT_STATE pUpdateState = new REQ_UPDATE_JOYPOT_STATE();
        pUpdateState.Page = mLine / 9;
        pUpdateState.Slot_Index = (byte)(mLine % 9);
        pUpdateState.JoypotState = enum_JoyPotState.NORMAL;
        pUpdateState.CareStartTime = JoySys.GetCurServerTimeToLong();
        ST<JoyNetMgr>.inst().SendREQ_UPDATE_JOYPOT_STATE(pUpdateState);
		return true;
	}

	/// <summary>
	/// NORMAL also sends the current server time as the care start; LACK sends only the state.
	/// Other states fall through the switch without setting JoypotState.
	/// </summary>
	public void SendStatePacket()
	{
        REQ_UPDATE_JOYPOT_STATE pUpdateState = new REQ_UPDATE_JOYPOT_STATE();
        pUpdateState.Page = mLine / 9;
        pUpdateState.Slot_Index = (byte)(mLine % 9);
        switch (mState)
        {
            case STATE.NORMAL:
                pUpdateState.JoypotState = enum_JoyPotState.NORMAL;
                pUpdateState.CareStartTime = JoySys.GetCurServerTimeToLong();
                break;

            case STATE.LACK:
                pUpdateState.JoypotState = enum_JoyPotState.LACK;
                break;
        }
        ST<JoyNetMgr>.inst().SendREQ_UPDATE_JOYPOT_STATE(pUpdateState);
	}

    /// <summary>
    /// Level 4 is shown as 3, so displayed levels run from 0 to 3.
    /// </summary>
    public int  GetShowLevel()
    {
        return mLevel == 4 ? mLevel - 1 : mLevel;
    }

	/// <summary>
	/// Count equals the number of entries mCharCode is indexed by.
	/// </summary>
	public enum LeftState
	{
		Good		= 0,
		Normal		= 1,
		Bad			= 2,
		Count		= 3,
	}

	//
	// LeftState를 결정하는 부분
	//
	public void CalcLeftState()
	{
		// Age is measured in server minutes since mStartDate. With bounds 100 and 200, age 50
		// gives Good, 150 gives Normal, and 200 gives Bad.
		int		lifeMin = GetLifeMin();

		if(lifeMin < mData.mCharMin[0])
		{
			mLeftState = LeftState.Good;
		}
		else if(lifeMin < mData.mCharMin[1])
		{
			mLeftState = LeftState.Normal;
		}
		else
		{
			mLeftState = LeftState.Bad;
		}
	}

	/// <summary>
	/// Remaining exp to the final threshold, at 10 minutes per point. With mExp[3] = 100 and exp
	/// 35: 65 × 10 = 650 minutes.
	/// </summary>
	public int CalcLeftMinToMaxLevel()
	{
        int     Min = mData.mExp[3] - mExp;

		return Min * 10;
	}

	/// <summary>
	/// Delegates to the owning line set in Init, which drops this seed.
	/// </summary>
	public MyChar		CreateChar()
	{
		return mLines.CreateChar();
	}

	/// <summary>
	/// Overrides the age band before conversion, so the character matches eState.
	/// </summary>
	public MyChar		ForceCreateChar(LeftState eState)
	{
		mLeftState = eState;
		return CreateChar();
	}
	
	public int GetLifeMin()
	{
		return JoySys.GetElapsedMin(mStartDate);
	}

	/// <summary>
	/// Adds exp directly with the same one-level step as Update, but sends no packet.
	/// </summary>
	public void __DebugTest(int _Exp)
	{
		if(mLevel == 4)
			return;

        mExp += _Exp;
        // Complete Star
        if (mExp >= mData.mExp[mLevel])
        {
            mLevel += 1;
            if (mLevel >= 4)
            {
                ForceMaxLevel();
            }
            else
            {
                JoySys.PushAlarm(JoyAlarm.EVENT.LEVELUP, mLine, mCharSlot);
            }
        }
	}

	/// <summary>
	/// Level 4 is skipped because m_EffectName only has entries 0 to 3.
	/// </summary>
	public void CareComplete()
	{
		mLastCareDate = JoySys.mCurServerDate;
		JoySys.PushAlarm(JoyAlarm.EVENT.NORMAL, mLine, mCharSlot );
		mState = STATE.NORMAL;

        if (mLevel != 4)
        {
            //JOYPOT LEVEL STARS Show
            GameObject pEffectObj = G5_OneLobby.inst.CreateObj(m_EffectName[mLevel], "G5_userSlot_ui_joy");

            Quaternion pRot = pEffectObj.transform.localRotation;
            pRot.y = 180;
            pEffectObj.transform.localRotation = pRot;
        }
		
		G5_OneLobby.inst.AfterJoySeedCare();
	}

	public enum STATE
	{
		NORMAL		= 0,			// 케어 해야함
		LACK		= 1,			// 케어하지 못한 상태
		MAXLEVEL	= 2,			// 레벨 3을 클리어함
	}
}

/// <summary>
/// Character made from a seed. It holds a code, a slot and a gift code that ChangeCurChar carries
/// over.
/// </summary>
public class	MyChar : IMyJoy
{
    private int mGiftCode;
	public MyChar(int nCharCode, int nCharSlot)
	{
		mCode		= nCharCode;
		mCharSlot	= nCharSlot;
	}

	public override IMyJoy.Type GetJoyType()
	{
		return IMyJoy.Type.Char;
	}

	/// <summary>
	/// Characters do not change over time.
	/// </summary>
	public override void Update(DateTime dateCur, DateTime datePrev)
	{
	}

    public void SetGiftCode(int nCode)
    {
        mGiftCode = nCode;
    }

    public int GetGiftCode()
    {
        return mGiftCode;
    }
}
