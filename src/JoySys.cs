/*
 * Holds the feature's global state as statics: one MyJoyLine per seed table entry, an alarm queue,
 * and a server clock advanced by client elapsed minutes. Init must run first to build the lines.
 * Update, called per frame, moves mCurServerDate forward once a whole new minute has passed and
 * updates each line with the new and previous server dates. Seeds raise alarms through PushAlarm,
 * which callers drain with PopAlarm. SaveOffLineData and LoadOffLineData persist the current
 * line's selected entry and both clocks so that offline time can be caught up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class JoySys
{
	/// <summary>
	/// Index i holds line i, whose seed code is 60000000 + i.
	/// </summary>
	public static MyJoyLine[]	mLines;	
	public static Queue<JoyAlarm> 	mAlarms = new Queue<JoyAlarm>();		

	public static DateTime	mLastClientDate;
	/// <summary>
	/// Simulated server time; it starts at DateTime.Now in Init and moves in whole minutes.
	/// </summary>
	public static DateTime	mCurServerDate;			

	/// <summary>
	/// Selected line; the accessors below reset it to 0 when out of range.
	/// </summary>
	public static int	mCurLine;

	/// <summary>
	/// Seconds accumulated across frames, so Update does its work at most once per second.
	/// </summary>
	static float m_Time = 0;
	public static bool m_IsPauseApplication = false;


	static public void Init()
	{
		int		count = DataManager.GetSeedDataCount();

		mLines = new MyJoyLine[count];
        for (int i = 0; i < count; i++)
        {
            mLines[i] = new MyJoyLine(i);
        }


		mLastClientDate = mCurServerDate = DateTime.Now;
		m_IsPauseApplication = false;
	}

	/// <summary>
	/// Resets every line's seed, characters and pot and drops queued alarms; clocks and mCurLine
	/// are kept.
	/// </summary>
	static public void ClearAllJoy()
	{
		for(int i = 0; i < mLines.Length; ++i)
		{
			mLines[i].Clear();
		}
		mAlarms.Clear();
	}

	/// <summary>
	/// The read order must match SaveOffLineData: four ints, two longs, an int, then a long. A -1
	/// line, written when nothing is selected, ends here.
	/// </summary>
	static public void LoadOffLineData(System.IO.BinaryReader Br)
	{
		// [Seed]
		int		iLine		= Br.ReadInt32();
		int		iSeedCode	= Br.ReadInt32();
		int		iCharSlot	= Br.ReadInt32();
		int		iPotCode	= Br.ReadInt32();

		long	oldServerDate = Br.ReadInt64();
		long	oldClientDate = Br.ReadInt64();
		int		iSeedLevelExp	= Br.ReadInt32();
		long	LastCareDate=Br.ReadInt64();

		// 정보 없음
		if(iLine < 0)
			return;

		// 성이를 다른곳에서 불러 왔으면 이 데이터는 날림
		if(ST<G5_NetMgr>.inst().IsConnectGameServer()==true)
			return;


		// 이 성이를 선택 시킴.
		mCurLine = iLine;
		// Indexes mLines directly, so iLine must be below mLines.Length.
		MyJoyLine 	pLine = mLines[iLine];

		// 일단은 다 지움.
		pLine.Clear();

        pLine.SetCurCharSlot(iCharSlot);
        pLine.GetPot().Init(iPotCode);

		// 성이임.
		if(iCharSlot == -1)
		{
			pLine.SetCurCharSlot(-1);

			// Re-buying runs Init; ForceExp and the saved care date then replace the fresh values.
			MySeed	pSeed = pLine.BuySeed(iSeedCode);
			pSeed.ForceExp(iSeedLevelExp);
			pSeed.mLastCareDate = TpUtil.LongToDateTime(LastCareDate);

			mLastClientDate = TpUtil.LongToDateTime(oldClientDate);
			mCurServerDate = TpUtil.LongToDateTime(oldServerDate);
			
			// 몇분이 흘렀나 확인.
			DateTime 	curTime = DateTime.Now;
			// Minutes that passed on the device since the save are added to the saved server time,
			// and one Update covers the gap. A save at 10:00 loaded at 10:45 moves the server date
			// 45 minutes, and the seed gains exp for them up to its lack cap.
			int 		passedMin = (int)curTime.Subtract(mLastClientDate).TotalMinutes;

			DateTime	datePrev = mCurServerDate;
			mCurServerDate  = mCurServerDate.AddMinutes(passedMin);
            pSeed.Update(mCurServerDate, datePrev);

			mLastClientDate = curTime;
		}
		else
		{
			// For a character, the saved code field holds the character code.
			pLine.ForceAddChar(iSeedCode, iCharSlot);
		}
	}

	/// <summary>
	/// Only the current line's selected entry is saved. With nothing selected, the first int is -1,
	/// so LoadOffLineData stops there.
	/// </summary>
	static public void SaveOffLineData(System.IO.BinaryWriter Bw)
	{
		IMyJoy	pJoy=GetCurLineJoy();
		if(pJoy == null)
		{
			Bw.Write(-1);
			Bw.Write(-1);
			Bw.Write(-1);
			Bw.Write(-1);

			Bw.Write(-1);
			Bw.Write((long)0);
			Bw.Write((long)0);
			Bw.Write((long)0);
		}
		else
		{
			Bw.Write(mCurLine);
			Bw.Write(pJoy.mCode);
			Bw.Write(pJoy.mCharSlot);
			// Requires the current pot to have been initialised, since mData is read.
			Bw.Write(GetCurLinePot().mData.mCode);
			
			Bw.Write(TpUtil.DateTimeToLong(mCurServerDate));
			Bw.Write(TpUtil.DateTimeToLong(mLastClientDate));

			// Seed
			if(pJoy.GetJoyType() == IMyJoy.Type.Seed)
			{
                Bw.Write(((MySeed)pJoy).mExp);
                Bw.Write(TpUtil.DateTimeToLong(((MySeed)pJoy).mLastCareDate));
			}
			else
			{
				// Placeholders keep the record the same shape for characters.
				Bw.Write((int)-1);
				Bw.Write((long)0);
			}
		}
	}


	static public bool Update(bool bForce)
	{
		// Pause	
		if (m_IsPauseApplication == true)
		{	
		    return false;
		}
		m_Time += Time.deltaTime;
		if (m_Time < 1)
		{
			return false;
		}

		// Subtracting one second instead of zeroing keeps the remainder for the next frame.
		m_Time--;

		DateTime 	curTime = DateTime.Now;
		// Without bForce, work happens only when the minute field differs and at least one whole
		// minute has passed. From 10:00:50 to 10:01:05 the minute changes but passedMin is 0, so
		// nothing is done.
		if(!bForce && mLastClientDate.Minute == curTime.Minute)	return false;
		int 		passedMin = (int)curTime.Subtract(mLastClientDate).TotalMinutes;

		if(!bForce && passedMin == 0)
			return false;

		// 루프
		DateTime	datePrev = mCurServerDate;
		// Every line receives the same previous and current server dates.
		mCurServerDate  = mCurServerDate.AddMinutes(passedMin);

		for(int i = 0; i < mLines.Length; ++i)
		{
			mLines[i].Update(mCurServerDate, datePrev);
		}

		// The client reference moves to now, so the next step counts from here.
		mLastClientDate = curTime;


		//돈벌이 갱신
		ST<JoyNetMgr>.inst().SendREQ_SET_USER_JOYPOT_CARE_END_DATE_INFO();

		return true;
	}

	/// <summary>
	/// Lets each line catch up from a stored server date to the current one. A value of 0 only
	/// warns, and in both cases the client reference resets to now.
	/// </summary>
	static public void SetLastUpdateServerDate(long lLastServerDate)
	{
		if(lLastServerDate == 0)
		{
			Debug.LogWarning("SetLastUpdateServerDate = 0");
		}
		else
		{
			DateTime		dateLastServer = TpUtil.LongToDateTime(lLastServerDate);
			for(int i = 0; i < mLines.Length; ++i)
			{
				mLines[i].Update(mCurServerDate, dateLastServer);
			}
		}

		mLastClientDate = DateTime.Now;

	}


    /// <summary>
    /// Queues the alarm and flags a change for every event except NORMAL. The info view is
    /// refreshed only for the current line and outside the three result lobbies.
    /// </summary>
    static public void PushAlarm(JoyAlarm.EVENT eEvent, int nLine, int nCharSlot)
    {
        JoyAlarm pAlarm = new JoyAlarm();
        pAlarm.mEvent = eEvent;
        pAlarm.mLine = nLine;
        pAlarm.mCharSlot = nCharSlot;
        mAlarms.Enqueue(pAlarm);

        if (JoyAlarm.EVENT.NORMAL != eEvent)
            GlobalMyInfo.m_bChangedJoy = true;

        if (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.RESULT_ADV ||
            G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.RESULT_NonStop ||
            G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.RESULT_MULTI)
        {
            return;
        }

        // 현재 성이가 아니면
        if (nLine != JoySys.mCurLine)
            return;

        // 리프레시.
        G5_OneLobby.inst.mMyInfo.Refresh();
    }

	/// <summary>
	/// Returns null when the queue is empty.
	/// </summary>
	static public JoyAlarm PopAlarm()
	{
		if(mAlarms.Count	> 0)
			return mAlarms.Dequeue();
		return null;
	}


	static public void RegisterPhoneAlarm()
	{
		for(int i = 0; i < mLines.Length; ++i)
		{
			mLines[i].RegisterPhoneAlarm();
		}
	}

    /// <summary>
    /// An out-of-range mCurLine is logged and reset to 0, and that reset persists.
    /// </summary>
    static public MyJoyLine GetCurLine()
	{
		if(mCurLine < 0 || mCurLine >= mLines.Length)
		{
			DebugMessageMgr.Log("ERROR :: GetCurLine ");
            mCurLine = 0;
		}
		return mLines[mCurLine];
	}

    static public MyJoyLine GetLine(int nLine)
    {
        if (nLine < 0 || nLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetLine ");
            nLine = 0;
        }
        return mLines[nLine];
    }

    static public IMyJoy GetCurLineJoy()
    {
        if (mCurLine < 0 || mCurLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetCurLineJoy ");
            mCurLine = 0;
        }
        return mLines[mCurLine].GetCurJoy();
    }

    static public IMyJoy GetCurLineJoy(int nSlot)
    {
        if (mCurLine < 0 || mCurLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetCurLineJoy ");
            mCurLine = 0;
        }
        return mLines[mCurLine].GetJoy(nSlot);
    }

	static public MySeed GetCurLineSeed()
	{
        if (mCurLine < 0 || mCurLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetCurLineSeed ");
            mCurLine = 0;
        }
		return mLines[mCurLine].GetSeed();
	}

	static public MyChar GetCurLineChar(int nChar)
	{
        if (mCurLine < 0 || mCurLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetCurLineChar ");
            mCurLine = 0;
        }
		return mLines[mCurLine].GetChar(nChar);
	}

    static public int GetCurLineCharSlot()
    {
        if (mCurLine < 0 || mCurLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetCurLineCharSlot ");
            mCurLine = 0;
        }
        return mLines[mCurLine].GetCurCharSlot();
    }

	static public int GetElapsedMin(DateTime datePrev)
	{
		return TpUtil.GetElapsedMin(mCurServerDate, datePrev);
	}

	static public long GetCurServerTimeToLong()
	{
		return TpUtil.DateTimeToLong(mCurServerDate);
	}

	/// <summary>
	/// Capacity (three slots per line), not the number of occupied slots.
	/// </summary>
	static public int GetAllCharCount()
	{
		return mLines.Length * 3;
	}

	static public int GetCharCount()
	{
		int		count = 0;
		for(int i = 0 ; i < mLines.Length; ++i)
		{
			count+= mLines[i].GetCharCount();
		}

		return count;
	}

    static public MyPot GetCurLinePot()
    {
        if (mCurLine < 0 || mCurLine >= mLines.Length)
        {
            DebugMessageMgr.Log("ERROR :: GetCurLineSeed ");
            mCurLine = 0;
        }
        MyPot pPot = mLines[mCurLine].GetPot();
        return pPot == null ? null : pPot;
    }

	/// <summary>
	/// While paused, Update returns false and m_Time does not accumulate.
	/// </summary>
	public static void Pause(bool _Pause)
	{
		m_IsPauseApplication = _Pause;
	}


	/// <summary>
	/// Returns the first line whose seed has this code. The loop bound is the seed table count,
	/// which Init also used to size mLines.
	/// </summary>
	static public MySeed GetSeed(long code)
    {
        for (int iCount = 0; iCount < DataManager.GetSeedDataCount(); iCount++)
        {
            MySeed pSeed = JoySys.mLines[iCount].GetSeed();

            if (pSeed == null)
                continue;

			if(pSeed.mCode == code)
				return pSeed;
        }

		return null;
	}
}
