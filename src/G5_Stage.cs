/*
 * Keeps the player's saved progress for emblems, guides and adventure maps, and reports emblem and
 * map-grade changes to the server. MyEmblems holds one MyEmblem per emblem entry from DataManager.
 * Its CheckObtainEmblem has each emblem update its count for its type, then turn counts that meet
 * tier thresholds into obtained levels. It then packs the collected update records into one reused
 * packet and sends it through G5_NetMgr. MyEmblem also copies some saved counts into GlobalMyInfo
 * static fields so that later max-based checks start from the saved value. Each class's Save and
 * Load must read fields back in the exact order they were written.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MapStageInfo
{
	public MapStageInfo()
	{

	}
}

/// <summary>
/// Progress on one emblem: mCount is the running counter, and m_nLevel is the highest tier reached,
/// from -1 (none) up to 3. A tier is reached once mCount meets that tier's threshold in
/// m_Data.mCount.
/// </summary>
public class MyEmblem
{
	public int m_nLevel = -1;
	public bool mCertified;
	public int mCount;
	public EmblemData m_Data;
	public bool m_IsNew = false;

	/// <summary>
	/// Set during CheckObtainEmblem when the count changed on this pass; only then does Check queue
	/// a server update.
	/// </summary>
	public bool m_IsIncreaseCount = false;
	/// <summary>
	/// Set when a forced count was lower than the stored one, so CheckNeedUpdateEmblems resends the
	/// stored value.
	/// </summary>
	public bool m_IsNeedUpdate = false;

	public MyEmblem(EmblemData d)
	{
		m_Data = d;
	}

	/// <summary>
	/// Walks the tiers above the current level, skipping zero thresholds, and calls Obtain for
	/// every threshold mCount meets. Example: thresholds {5,10,20,0}, level -1, count 12 gives
	/// Obtain(0) then Obtain(1), so the level ends at 1.
	/// </summary>
	void Check(ref List<MyObtainedEmblem> _pList, ref List<UpdateEmblem> _pUpdateList)
	{
		for (int i = m_nLevel + 1; i < 4; ++i) 
		{
			if (m_Data.mCount[i] == 0) continue;

			if (mCount >= m_Data.mCount[i])
			{
				Obtain(ref _pList, i);
			}
		}

		if(m_IsIncreaseCount)
			AddUpdateEmblemList(ref _pUpdateList);
	}

	/// <summary>
	/// Only raises the count, then rebuilds the level from scratch as the highest tier with a
	/// nonzero threshold that is met. Example: thresholds {5,10,20,0} and count 12 give level 1.
	/// This does not go through Obtain, so it sets no new flag and queues no obtained record.
	/// </summary>
	public void ForceSetCount(int nCount)
	{
		if (mCount <= nCount)
		{
			mCount = nCount;
		}
		else
		{
			//저장된 값이 확실히 큰경우에 확인
			m_IsNeedUpdate = true;
		}

		// The level is recomputed from -1 rather than kept, so it always matches the count.
		m_nLevel = -1;
		for (int i = 0; i < 4; ++i)
		{
			if (m_Data.mCount[i] == 0)
				continue;

			if (mCount >= m_Data.mCount[i])
			{
				m_nLevel = i;
			}
		}
		// Pushes the possibly raised count into the GlobalMyInfo mirror fields.
		SetGlobalVariable_ForEmblem();
	}

	/// <summary>
	/// Does nothing if this tier or a higher one is already held. A new tier clears certification
	/// and marks the emblem as new.
	/// </summary>
	void Obtain(ref List<MyObtainedEmblem> _pList, int nLevel)
	{
		if (m_nLevel >= nLevel) return;

		m_nLevel = nLevel;
		mCertified = false;
		m_IsNew = true;

		MyObtainedEmblem data = new MyObtainedEmblem();
		data.mCode = m_Data.mCode;
		data.mLevel = nLevel;
		data.mCount = mCount;

		//이미 인증하지 않은 이력이 있으면 지우고
		for (int i = 0; i < _pList.Count; ++i)
		{
			if (_pList[i].mCode == data.mCode)
			{
				_pList.RemoveAt(i);
			}
		}
		// 다시 리스트에 추가한다.
		_pList.Add(data);
	}

	// 엠블럼목록을 만든다.
	public void AddUpdateEmblemList(ref List<UpdateEmblem> _pUpdateList)
	{
		UpdateEmblem up = new UpdateEmblem();
		up.EmblemInfoData.Emblem_Info.EmblemIndex = (byte)m_Data.mCode;
		up.EmblemInfoData.Emblem_Info.Value = (uint)mCount;

		switch (m_Data.m_eType)
		{
			case EmblemData.TYPE.TODAY_CONNECTION_COUNT:
				up.EmblemInfoData.Obtain_Place	= 1;
				break;
			case EmblemData.TYPE.FRIEND_COUNT:
				up.EmblemInfoData.Obtain_Place = 2;
				break;
			case EmblemData.TYPE.DART_COUNT:
				up.EmblemInfoData.Obtain_Place = 3;
				break;
			case EmblemData.TYPE.JOYPOT_BUY_COUNT:
				up.EmblemInfoData.Obtain_Place	= 4;
				break;
			case EmblemData.TYPE.JOYPOT_MAKE_CHARACTER_COUNT:
			case EmblemData.TYPE.JOYPOT_THREE_CHARACTER_SLOT_COUNT:
				up.EmblemInfoData.Obtain_Place = 5;
				break;
			case EmblemData.TYPE.TUTORIAL:
				up.EmblemInfoData.Obtain_Place = 6;
				break;
			default:
				up.EmblemInfoData.Obtain_Place = 0;
				break;
		}

		up.EmblemInfoData.Sequence_Number = GlobalMyInfo.Sequence_Number_forServerLog;

		// Step_Up is 1 while the emblem is still flagged new from Obtain, and 0 for count-only
		// updates.
		if (m_IsNew)
			up.EmblemInfoData.Step_Up = 1;
		else
			up.EmblemInfoData.Step_Up = 0;

		_pUpdateList.Add(up);
		// Clearing the flag here means a pending resend is satisfied by any record built for this
		// emblem.
		m_IsNeedUpdate = false;
	}

	/// <summary>
	/// Per-emblem step of the obtain pass. It skips emblems whose mode bitmask does not include the
	/// current mode. It also stops at level 3 or when the next tier's threshold is 0, which marks
	/// the end of the tiers. Otherwise it updates mCount by the emblem's type and then runs Check.
	/// </summary>
	public void CheckObtainEmblem(ref List<MyObtainedEmblem> _pList, ref List<UpdateEmblem> _pUpdateList)
	{
		if ((m_Data.m_eMode & GlobalMyInfo.m_CurrentMode) == 0)
			return;

		if(m_nLevel == 3 || m_Data.mCount[m_nLevel +1] == 0)
			return;

		m_IsIncreaseCount = false;

		// 여기는 나중에 최초 접속하는 때에 사용된다.
		switch (m_Data.m_eType)
		{
			case EmblemData.TYPE.MAP_CLEAR_COUNT:
				// 이벤트 클리어할때 체크한다.(Data 구조 잘 보시길..)
				if ((GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure) && (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME))
				{
					if (m_Data.mValue == (int)GlobalMyInfo.m_StageData.CurrentMapCode)
					{
						mCount++;
						m_IsIncreaseCount = true;
					}
				}
				break;
			case EmblemData.TYPE.S_GRADE_COUNT_DUPLICATED:
				// 이벤트 클리어할때 체크한다.(Data 구조 잘 보시길..)
				if ((GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure) && (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME))
				{
					if (ST<G5_Score_Manager>.inst().M_eClearGrade == MyMap.Grade.S)
					{
						mCount++;
						m_IsIncreaseCount = true;
					}
				}
				break;

			case EmblemData.TYPE.S_GRADE_COUNT_NOT_DUPLICATED:
				{
					// 이벤트 클리어할때 체크한다.(Data 구조 잘 보시길..)
					if ((GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure) && (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME))
					{
						// A map code of 0 is treated as having no current map, so nothing is
						// counted.
						if (GlobalMyInfo.m_StageData.CurrentMapCode != 0)
						{
							// An mValue of 99 matches any stage.
							if (GlobalMyInfo.m_StageData.CurrentStage == m_Data.mValue || m_Data.mValue == 99)
							{
								MyMap curMyMap = GlobalMyInfo.m_StageData.GetCurMap();
								// Counts only a first S on this map, so it must run before the
								// map's stored grade is raised to S. Otherwise mapGrade would
								// already be S and nothing would count.
								if (curMyMap.mapGrade != MyMap.Grade.S && ST<G5_Score_Manager>.inst().M_eClearGrade == MyMap.Grade.S)
								{
									mCount++;
									m_IsIncreaseCount = true;
								}
							}
						}
					}
				}
				break;
			case EmblemData.TYPE.DUNGEON_METER_COUNT:
				if ((GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop) && (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME))
				{
					int nClearMeter = G5_BlockMgr.GetClearMeter();

					if (nClearMeter >= m_Data.mValue)
					{
						mCount++;
						m_IsIncreaseCount = true;
					}
				}
				break;
			case EmblemData.TYPE.DUNGEON_MAX_TIME:
				if ((GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop) && (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME))
				{
					int nMaxTime = (int)G5_GameUI.GetTimerMaxRecord();
					if (nMaxTime >= m_Data.mValue)
					{
						mCount++;
						m_IsIncreaseCount = true;
					}
				}
				break;

			case EmblemData.TYPE.WIN_COUNT:
				if (GlobalMyInfo.m_IsMultiWin == true && GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi &&
					G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME && !GlobalMyInfo.m_IsFightToFriend && !GlobalMyInfo.m_IsAbnormalGameExit)
				{
					mCount++;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.CONTINUOUS_WIN_COUNT:
				if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi && G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME
					&& GlobalMyInfo.m_IsFightToFriend == false && GlobalMyInfo.m_IsAbnormalGameExit == false
					&& GlobalMyInfo.m_IsMultiWin == true
					&& mCount < GlobalMyInfo.m_Straight_Win_Count_Current)
				{
					// Stores the best streak seen rather than adding wins.
					mCount = GlobalMyInfo.m_Straight_Win_Count_Current;
					m_IsIncreaseCount = true;
				}
				break;

			case EmblemData.TYPE.LOST_COUNT:
				if (GlobalMyInfo.m_IsMultiWin == false && GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi && G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME && !GlobalMyInfo.m_IsFightToFriend && !GlobalMyInfo.m_IsAbnormalGameExit)
				{
					mCount++;
					m_IsIncreaseCount = true;
				}
				break;

			case EmblemData.TYPE.LEVEL:
				// GlobalMyInfo 에 두면 메인에서 바로 확인할 수 있고 업데이트 타이밍도 적절진 않지만 
				// 별도의 안전장치까지 고려하면 이 위치에서 구현하는 게 간편하고 안전합니다.
				if (mCount < GlobalMyInfo.nLevel + 1)
				{
					// The count is the player level plus one, for example nLevel 4 gives 5.
					mCount = GlobalMyInfo.nLevel + 1;
					m_IsIncreaseCount = true;
				}
				break;

			case EmblemData.TYPE.ITEM_COMPOSITION_COUNT:
				if (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.GAME)
				{
					G5_Item_Manager item = ST<G5_Item_Manager>.inst();
					// mValue selects which item-manager counter this emblem follows; any other
					// value leaves the count unchanged.
					switch (m_Data.mValue)
					{
						// 번개블럭 획득 횟수
						case 40500001:
							if (mCount < item.m_LightningCount)
							{
								mCount = item.m_LightningCount;
								m_IsIncreaseCount = true;
							}
							break;
						// 얼음블럭 획득 횟수
						case 40500002:
							if (mCount < item.m_IceCount)
							{
								mCount = item.m_IceCount;
								m_IsIncreaseCount = true;
							}
							break;
						// 불꽃블럭 획득 횟수
						case 40500003:
							if (mCount < item.m_FireCount)
							{
								mCount = item.m_FireCount;
								m_IsIncreaseCount = true;
							}
							break;
						// 천둥블럭 획득 횟수
						case 40500004:
							if (mCount < item.m_ThunderBoltCount)
							{
								mCount = item.m_ThunderBoltCount;
								m_IsIncreaseCount = true;
							}
							break;
						// 눈보라블럭 획득 횟수
						case 40500005:
							if (mCount < item.m_BlizzardCount)
							{
								mCount = item.m_BlizzardCount;
								m_IsIncreaseCount = true;
							}
							break;
						// 운석블럭 획득 횟수
						case 40500006:
							if (mCount < item.m_MeteoCount)
							{
								mCount = item.m_MeteoCount;
								m_IsIncreaseCount = true;
							}
							break;
					}
				}
				break;

			case EmblemData.TYPE.TODAY_CONNECTION_COUNT:
				if (mCount < GlobalMyInfo.m_nTodayConnectionCount)
				{
					mCount = GlobalMyInfo.m_nTodayConnectionCount;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.FRIEND_COUNT:
				if (mCount < GlobalMyInfo.m_nFriendCount)
				{
					mCount = GlobalMyInfo.m_nFriendCount;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.DART_COUNT:
				if (mCount < GlobalMyInfo.m_nEmblemFromDartCount)
				{
					mCount = GlobalMyInfo.m_nEmblemFromDartCount;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.PLAY_COUNT_USING_CASHBLOCK:
				if (mCount < GlobalMyInfo.m_nPlayCountUsingCashBlock)
				{
					mCount = GlobalMyInfo.m_nPlayCountUsingCashBlock;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.JOYPOT_BUY_COUNT:
				if (mCount < GlobalMyInfo.m_nJoypotBuyCount)
				{
					mCount = GlobalMyInfo.m_nJoypotBuyCount;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.JOYPOT_MAKE_CHARACTER_COUNT:
				if (mCount < GlobalMyInfo.m_nJoypotMakeCharCount)
				{
					mCount = GlobalMyInfo.m_nJoypotMakeCharCount;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.JOYPOT_THREE_CHARACTER_SLOT_COUNT:
				if (mCount < GlobalMyInfo.m_nJoypotThreeCharPerLine)
				{
					mCount = GlobalMyInfo.m_nJoypotThreeCharPerLine;
					m_IsIncreaseCount = true;
				}
				break;
			case EmblemData.TYPE.TUTORIAL:
				if (GlobalMyInfo.m_IsTutorial == true)
				{
					mCount = 1;
					m_IsIncreaseCount = true;
					// Consumes the tutorial flag so the emblem is counted only once.
					GlobalMyInfo.m_IsTutorial = false;
				}
				break;

		}

		// Check runs even when nothing changed, because a count raised outside this pass can still
		// meet a threshold.
		Check(ref _pList, ref _pUpdateList);

	}

	/// <summary>
	/// Clears progress only; the new and update flags keep their values.
	/// </summary>
	public void ResetData()
	{
		m_nLevel = -1;
		mCertified = false;
		mCount = 0;
	}
	/// <summary>
	/// The format is an int level, a bool certified flag and an int count, and Load reads them in
	/// the same order.
	/// </summary>
	public void Save(BinaryWriter Bw)
	{
		Bw.Write(m_nLevel);
		Bw.Write(mCertified);
		Bw.Write(mCount);
	}
	public void Load(BinaryReader Br)
	{
		m_nLevel = Br.ReadInt32();
		mCertified = Br.ReadBoolean();
		mCount = Br.ReadInt32();
		SetGlobalVariable_ForEmblem();
	}

	/// <summary>
	/// Raises the GlobalMyInfo counter for this emblem's type to at least the saved count. This
	/// keeps the max-based cases in CheckObtainEmblem from starting below saved progress. Types not
	/// listed are left alone.
	/// </summary>
	public void SetGlobalVariable_ForEmblem()
	{
		switch (m_Data.m_eType)
		{
			case EmblemData.TYPE.TODAY_CONNECTION_COUNT:
				if (mCount > GlobalMyInfo.m_nTodayConnectionCount)
					GlobalMyInfo.m_nTodayConnectionCount = mCount;
				break;
			case EmblemData.TYPE.DART_COUNT:
				if (mCount > GlobalMyInfo.m_nEmblemFromDartCount)
					GlobalMyInfo.m_nEmblemFromDartCount = mCount;
				break;
			case EmblemData.TYPE.PLAY_COUNT_USING_CASHBLOCK:
				if (mCount > GlobalMyInfo.m_nPlayCountUsingCashBlock)
					GlobalMyInfo.m_nPlayCountUsingCashBlock = mCount;
				break;
			case EmblemData.TYPE.JOYPOT_BUY_COUNT:
				if (mCount > GlobalMyInfo.m_nJoypotBuyCount)
					GlobalMyInfo.m_nJoypotBuyCount = mCount;
				break;
			case EmblemData.TYPE.JOYPOT_MAKE_CHARACTER_COUNT:
				if (mCount > GlobalMyInfo.m_nJoypotMakeCharCount)
					GlobalMyInfo.m_nJoypotMakeCharCount = mCount;
				break;
			case EmblemData.TYPE.JOYPOT_THREE_CHARACTER_SLOT_COUNT:
				if (mCount > GlobalMyInfo.m_nJoypotThreeCharPerLine)
					GlobalMyInfo.m_nJoypotThreeCharPerLine = mCount;
				break;
		}
	}

}

/// <summary>
/// One tier reached on the latest obtain pass, held until it is certified or replaced.
/// </summary>
public class MyObtainedEmblem
{
	public int mCode;
	public int mLevel;
	public int mCount;
	public bool mCertified;
}

public class UpdateEmblem
{
	public SET_EMBLEM_INFO EmblemInfoData    = new SET_EMBLEM_INFO();
}

/// <summary>
/// All emblems of the player, indexed so that an emblem code is its array position. The constructor
/// builds them in DataManager order, and the lookups and certification index by code.
/// </summary>
public class MyEmblems
{
	MyEmblem[] m_Emblems;

	public List<MyObtainedEmblem> mLastObtainedEmblems = new List<MyObtainedEmblem>();
	public List<UpdateEmblem> mUpdateEmblems = new List<UpdateEmblem>();
	/// <summary>
	/// A single packet reused by each send; only its first Count entries are rewritten each time.
	/// </summary>
	REQ_SET_EMBLEM_INFO mLastEmbPacket	= new REQ_SET_EMBLEM_INFO();

	public MyEmblems()
	{
		int Count = DataManager.GetEmblemCount();

		m_Emblems = new MyEmblem[Count];

		for (int i = 0; i < Count; ++i)
		{
			m_Emblems[i] = new MyEmblem(DataManager.GetEmblem(i));
		}
	}

	public void ResetData()
	{
		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			m_Emblems[i].ResetData();
		}
	}
	public bool HasEmblem(int nCode)
	{
		if (nCode < 0 || nCode >= m_Emblems.Length)
		{
			DebugMessageMgr.Log("ERROR :: HasEmblem ");
			return false;
		}
		// An emblem counts as held once any tier is reached, that is, when its level is not -1.
		return m_Emblems[nCode].m_nLevel == -1 ? false : true;
	}
	public int GetLevel(int nCode)
	{
		if (nCode < 0 || nCode >= m_Emblems.Length)
		{
			DebugMessageMgr.Log("ERROR :: GetLevel ");
			// An invalid code returns 0, the same value as a real first tier.
			return 0;
		}
		return m_Emblems[nCode].m_nLevel;
	}

	public int GetCurCount(int nCode)
	{
		if (nCode < 0 || nCode >= m_Emblems.Length)
		{
			DebugMessageMgr.Log("ERROR :: GetCurCount ");
			return 0;
		}
		return m_Emblems[nCode].mCount;
	}

	public MyEmblem GetEmblem(int nCode)
	{
		if (nCode < 0 || nCode >= m_Emblems.Length)
		{
			DebugMessageMgr.Log("ERROR :: GetEmblem ");
			// An out-of-range code falls back to emblem 0 instead of returning null.
			nCode = 0;
		}
		return m_Emblems[nCode];
	}
	/// <summary>
	/// Returns the threshold of the next tier. At level 3, or when the next threshold is 0, it
	/// returns the current count instead. Example: thresholds {5,10,20,0} at level 1 return 20; at
	/// level 2 they return the current count.
	/// </summary>
	public int GetNextCount(int nCode)
	{
		MyEmblem emblem = GetEmblem(nCode);
		if (emblem.m_nLevel == 3)
		{
			return GetCurCount(nCode);
		}

		EmblemData data = DataManager.GetEmblem(nCode);

		if (emblem.m_nLevel + 1 < 0 || emblem.m_nLevel + 1 >= data.mCount.Length)
		{
			DebugMessageMgr.Log("ERROR :: GetNextCount ");
			return 0;
		}

		if (data.mCount[emblem.m_nLevel + 1] == 0)
		{
			return GetCurCount(nCode);
		}

		return data.mCount[emblem.m_nLevel + 1];
	}

	public bool GetIsNewEmblem(int nCode)
	{
		if (nCode < 0 || nCode >= m_Emblems.Length)
		{
			return false;
		}
		return m_Emblems[nCode].m_IsNew;
	}
	public void AllClearNewCheck()
	{
		int nCount = DataManager.GetEmblemCount();
		for (int i = 0; i < nCount; ++i)
		{
			m_Emblems[i].m_IsNew = false;
		}
	}

	public void ClearNewCheck(int nIndex)
	{
		m_Emblems[nIndex].m_IsNew = false;
	}

	public int GetValidEmblemCount()
	{
		int nCount = 0;
		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			if (m_Emblems[i].m_nLevel != -1)
				nCount++;
		}
		return nCount;
	}

	/// <summary>
	/// Full obtain pass: both lists are cleared, every emblem updates and checks itself, and the
	/// resulting records are sent in one packet. Nothing is sent when no emblem changed.
	/// </summary>
	public void CheckObtainEmblem()
	{
		mLastObtainedEmblems.Clear();
		mUpdateEmblems.Clear();
		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			m_Emblems[i].CheckObtainEmblem(ref mLastObtainedEmblems, ref mUpdateEmblems);
		}

		if (mUpdateEmblems.Count != 0)
		{
			// Count is cast to byte, and each record is copied field by field into the packet's
			// preallocated entries.
			mLastEmbPacket.Count = (byte)mUpdateEmblems.Count;
			for(int i = 0; i < mUpdateEmblems.Count;++i)
			{
				mLastEmbPacket.EmblemInfoData[i].Emblem_Info.EmblemIndex = mUpdateEmblems[i].EmblemInfoData.Emblem_Info.EmblemIndex;
				mLastEmbPacket.EmblemInfoData[i].Emblem_Info.Value = mUpdateEmblems[i].EmblemInfoData.Emblem_Info.Value;
				mLastEmbPacket.EmblemInfoData[i].Obtain_Place= mUpdateEmblems[i].EmblemInfoData.Obtain_Place;
				mLastEmbPacket.EmblemInfoData[i].Sequence_Number= mUpdateEmblems[i].EmblemInfoData.Sequence_Number;
				mLastEmbPacket.EmblemInfoData[i].Step_Up= mUpdateEmblems[i].EmblemInfoData.Step_Up;
			}
			mLastEmbPacket.TotalEmblemCount = (uint)GetValidEmblemCount();

			ST<G5_NetMgr>.inst().SendREQ_SET_EMBLEM_INFO(mLastEmbPacket);
		}
	}

	/// <summary>
	/// Marks every emblem from the last obtain pass as certified. It stops at the first invalid
	/// code and leaves any later entries uncertified.
	/// </summary>
	public void CertifyLastObtainedEmblems()
	{
		foreach (MyObtainedEmblem up in mLastObtainedEmblems)
		{
			if (up.mCode < 0 || up.mCode >= m_Emblems.Length)
			{
				DebugMessageMgr.Log("ERROR :: CertifyLastObtainedEmblems ");
				break;
			}
			m_Emblems[up.mCode].mCertified = true;
		}
	}

	/// <summary>
	/// Resends the stored counts of emblems flagged by ForceSetCount. AddUpdateEmblemList clears
	/// each flag as its record is built.
	/// </summary>
	public void CheckNeedUpdateEmblems()
	{
		mUpdateEmblems.Clear();

		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			if (m_Emblems[i].m_IsNeedUpdate)
			{
				m_Emblems[i].AddUpdateEmblemList(ref mUpdateEmblems);
			}
		}

		if (mUpdateEmblems.Count != 0)
		{
			mLastEmbPacket.Count = (byte)mUpdateEmblems.Count;
			for (int i = 0; i < mUpdateEmblems.Count; ++i)
			{
				mLastEmbPacket.EmblemInfoData[i].Emblem_Info.EmblemIndex = mUpdateEmblems[i].EmblemInfoData.Emblem_Info.EmblemIndex;
				mLastEmbPacket.EmblemInfoData[i].Emblem_Info.Value = mUpdateEmblems[i].EmblemInfoData.Emblem_Info.Value;
				mLastEmbPacket.EmblemInfoData[i].Obtain_Place= mUpdateEmblems[i].EmblemInfoData.Obtain_Place;
				mLastEmbPacket.EmblemInfoData[i].Sequence_Number= mUpdateEmblems[i].EmblemInfoData.Sequence_Number;
				mLastEmbPacket.EmblemInfoData[i].Step_Up= mUpdateEmblems[i].EmblemInfoData.Step_Up;
			}
			mLastEmbPacket.TotalEmblemCount = (uint)GetValidEmblemCount();

			ST<G5_NetMgr>.inst().SendREQ_SET_EMBLEM_INFO(mLastEmbPacket);

		}
	}

	// 저장..
	public void Save(BinaryWriter Bw)
	{
		// No length is written, so Load expects the same emblem count and order as when the data
		// was saved.
		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			m_Emblems[i].Save(Bw);
		}
	}

	// 로드 
	public void Load(BinaryReader Br)
	{
		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			m_Emblems[i].Load(Br);
		}
	}
	public int GetAllEmblemCount()
	{
		return m_Emblems.Length;
	}

	public int GetObtainedEmblemCount()
	{
		int nCount = 0;
		for (int i = 0; i < m_Emblems.Length; ++i)
		{
			if (m_Emblems[i].m_nLevel != -1)
				++nCount;
		}
		return nCount;
	}
}

/// <summary>
/// Progress on one guide entry. Only the open count and opened map code are saved; nGuideFlag is
/// not part of the save data.
/// </summary>
public class MyGuide
{
	public GuideData m_GuideData;
	public int m_OpenCount;
	public int m_OpenedMapCode;
	public int nGuideFlag;

	public MyGuide(GuideData _Data)
	{
		m_GuideData = _Data;
	}

	public void ResetData()
	{
		m_OpenCount = 0;
		m_OpenedMapCode = 0;
	}

	// 저장..
	public void Save(BinaryWriter Bw)
	{
		Bw.Write(m_OpenCount);
		Bw.Write(m_OpenedMapCode);
	}

	// 로드 
	public void Load(BinaryReader Br)
	{
		m_OpenCount = Br.ReadInt32();
		m_OpenedMapCode = Br.ReadInt32();
	}
}


/// <summary>
/// Progress and list-button UI references for one adventure map node: its code, its links to other
/// maps, and its best grade.
/// </summary>
public class MyMap
{
	/// <summary>
	/// The values rank None -1, C 0, B 1, A 2, S 3, and grade comparisons rely on this numeric
	/// order. COUNT is not a grade.
	/// </summary>
	public enum Grade
	{
		None = -1,
		C,
		B,
		A,
		S,
		COUNT,
	}

	public UIListButton btnImg = null;
	public UIListButton btnReal = null;
	public GameObject gameobjFont = null;
	public UIProgressBar progressStar = null;
	public GameObject gameobjGradeS = null;		// S그레이드를 얻었을 때, 레벨표시 옆에 S표시와 같이 활성화되는 오브젝트. 디폴트값은 비활성.
	public GameObject gameobjLockKey = null;	// 다음 스테이지를 해금하기 위한 버블의 개수가 1개일 때 활성화되는 오브젝트. 디폴트값은 비활성.

	public bool bNeedSetting = true;

	private uint mapCode;
	private List<uint> MapCodeLinknode;
	public Grade mapGrade;
	/// <summary>
	/// Exposed through IsFirstNode; the shown code only stores and returns it.
	/// </summary>
	private bool isFirstNode;

	public MyMap()
	{
		MapCodeLinknode = new List<uint>();
		isFirstNode = false;
		Init();
	}

	/// <summary>
	/// Drops the UI references and marks the node as needing setup again; grade and links are kept.
	/// </summary>
	public void Init()
	{
		bNeedSetting = true;
		btnImg = null;
		btnReal = null;
		gameobjFont = null;
		progressStar = null;
		gameobjLockKey = null;
	}

	~MyMap()
	{
		btnImg = null;
		btnReal = null;
		gameobjFont = null;
		progressStar = null;
		gameobjLockKey = null;
	}

	/// <summary>
	/// A strictly better grade is sent to the server with the current stage index, and an equal or
	/// better grade is stored. Example: stored A with S sends a packet and stores S; A again only
	/// stores it; B does nothing.
	/// </summary>
	public void CheckAndSetGrade(Grade eGrade)
	{
		// 낮은 등급으로 올려주기
		if (((int)eGrade > (int)mapGrade))
		{
			REQ_SET_ADVENTURE_MAP_INFO packet = new REQ_SET_ADVENTURE_MAP_INFO();
			packet.Count = 1;
			packet.StageIndex = (byte)GlobalMyInfo.m_StageData.CurrentStage;
			packet.MapInfo[0]._Code = mapCode;
			packet.MapInfo[0]._Ranking = (enum_MapRankState)eGrade;
			ST<G5_NetMgr>.inst().SendREQ_SET_ADVENTURE_MAP_INFO(packet);
		}

		if ((int)eGrade >= (int)mapGrade)
		{
			SetGrade(eGrade);
		}
	}

	public void SetGrade(Grade eGrade)
	{
		mapGrade = eGrade;
	}

	public Grade GetGrade()
	{
		return mapGrade;
	}

	public uint MapCode
	{
		get { return mapCode; }
		set { mapCode = value; }
	}

	public bool IsFirstNode
	{
		get { return isFirstNode; }
		set { isFirstNode = value; }
	}

	/// <summary>
	/// Link codes are kept in the order added, and GetLink copies them out in that order.
	/// </summary>
	public void AddNode(uint insertMapCode)
	{
		MapCodeLinknode.Add(insertMapCode);
	}

	/// <summary>
	/// Always returns five slots, with unused ones left 0. Links beyond the fifth are logged and
	/// dropped.
	/// </summary>
	public void GetLink(out uint[] OutLink)
	{
		OutLink = new uint[5];

		for (int i = 0; i < 5; ++i)
		{
			OutLink[i] = 0;
		}

		int nIndex = 0;

		foreach (uint Node in MapCodeLinknode)
		{
			if (nIndex >= OutLink.Length)
			{
				DebugMessageMgr.Log("ERROR ::  GetLink");
				break;
			}

			OutLink[nIndex] = Node;
			nIndex++;
		}
	}

	public void ResetData()
	{
		// None ranks below C, so any later grade counts as an upgrade in CheckAndSetGrade.
		mapGrade = Grade.None;
	}

	// 저장..
	public void Save(BinaryWriter Bw)
	{
		// The grade is written as the text of its int value, passed through Constants.Encrypt.
		Bw.Write(Constants.Encrypt(string.Empty + (int)mapGrade));
	}

	// 로드 
	public void Load(BinaryReader Br)
	{
		// Applies the same Constants.Encrypt call to the stored text and parses the result as the
		// grade's int value; int.Parse throws if the text is not a number.
		mapGrade = (Grade)(int.Parse(Constants.Encrypt(Br.ReadString())));
	}
}
