/*
 * Holds the player's profile and progress as one static store that the rest of the game reads and
 * writes directly: currency, level and experience, equipped and free items, counters, settings,
 * alarm flags and dart timing. Init and ResetData put the fields back to defaults. CalcExpCoin
 * turns the result of a finished game into coins, experience and level-ups, with separate offline
 * and server-connected paths. Save writes everything to one binary file in a fixed order with two
 * checksum blocks, and Load reads it back in that same order, resetting values whenever a check
 * fails. OnGameEnd chains reward calculation, emblem checking and saving.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;


public static class GlobalMyInfo
{
	public const string Url_JungleBellPage = "https://social.example/puzzlegame.main";
	private const string Url_MoreGame_DefaultPage = "https://social.example/puzzlegame.more";
	/// <summary>
	/// These address fields start at the two constants above and are plain public statics, so other
	/// code can replace them at run time.
	/// </summary>
	public static string m_Url_Check = Url_JungleBellPage;
	public static string m_Url_Notice = Url_JungleBellPage;
	public static string m_Url_DownLoad = Url_JungleBellPage;
	public static string m_Url_MoreGames = Url_MoreGame_DefaultPage;
	/// <summary>
	/// Name of the save file; Load, Save and Delete append it directly to filePath with no
	/// separator added.
	/// </summary>
	private const string PrivateSaveFileName = "private.1bmp";
	/// <summary>
	/// Both paths start empty and are filled once by the static constructor through
	/// Util.SetFilePath, before any Load, Save or Delete can run.
	/// </summary>
	private static string directoryPath = string.Empty;
	private static string filePath = string.Empty;
	private static string fileName = PrivateSaveFileName;
	public static bool TryLogin_OnUnityEditor = false;
	/// <summary>
	/// Set back to 0 by Init.
	/// </summary>
	public static long Sequence_Number_forServerLog = 0;
		
	public static bool			m_ReserveResetRankingAlram = false;
	public static bool			m_IsAbnormalGameExit = false;
	public static ushort		m_ChannelID = 0;
	/// <summary>
	/// Invite details; Init clears the names, sets the member numbers to 0 and sets the room and
	/// channel ids to -1.
	/// </summary>
	public static stInvite		m_Invite		= new stInvite();
	public static bool			m_IsFightToFriend = false;
	public static bool			m_IsTutorial = false;
	public static ushort		m_UID;
	public static string		DefaultNickName = "@MibeRa@";
	public static string		m_NickName;
	public static long			m_MemberNo		= 0;
	public static uint			m_WinBonusCoin			= 0;
	public static uint			m_Straight_Win_BonusCoin= 0;
	public static int			m_LocalInfo_Enemy			= 0;
	public static bool			m_IsRevenge				= false;
	public static int			m_CountOfRevenge		= 0;
	public static bool			m_IsMultiWin			= false;
	public static bool			m_IsMultiWin_Enemy		= false;
	/// <summary>
	/// Copy of the key saved values, filled at the end of a successful Load and refreshed by Save
	/// when the princess name or member number still matches.
	/// </summary>
	private static CMySaveInfo	m_SaveBackupInfo = new CMySaveInfo();

	/// <summary>
	/// Runs before the first access to any static member, so the file paths are ready before Load
	/// or Save uses them.
	/// </summary>
	static GlobalMyInfo()
	{
		ST<Util>.inst().SetFilePath(ref directoryPath, ref filePath);
	}

	/// <summary>
	/// Stores the flag that OnGameEnd checks before it grants rewards for a multiplayer game; the
	/// caller byte does not affect the result.
	/// </summary>
	public static void Set_IsAbnormalGameExit( bool _Is, byte caller )
	{
		m_IsAbnormalGameExit = _Is;
	}

	private static int m_LocalCode = 0;
	/// <summary>
	/// Property over m_LocalCode with no range check; ResetData sets it to 1 and Load reads it from
	/// the save file.
	/// </summary>
	public static int m_LocalInfo { get { return m_LocalCode; } set { m_LocalCode = value; } }

	public static AdventureMapLoad		m_AdvMapLoad	= new AdventureMapLoad();
	public static enum_AgeInfo			m_AgeInfo;
	public static enum_Sex				m_SexInfo;
	public static MapData_Multi.Difficulty m_MapDiffiCulty;
	public static int					m_CurrentRank_InGame = 0;
	public static Constants.eGameMode	m_CurrentMode;
	public static MyStage				m_StageData = null;
	private static int				 m_cash = 0;
	/// <summary>
	/// Cash is capped at 999999 on every assignment, including += and -=, but it has no lower
	/// bound, so spending can push it below zero.
	/// </summary>
	public static int					m_nCash
	{ 
		get { return m_cash; } 
		set { m_cash = value; if( 999999 < m_cash ) m_cash = 999999; }
	}
	private static int				 m_coin = 0;
	/// <summary>
	/// Same 999999 cap as m_nCash; for example, adding 500 to 999800 leaves 999999.
	/// </summary>
	public static int					m_nCoin
	{ 
		get { return m_coin; } 
		set		
		{ 
			m_coin = value;
			if( 999999 < m_coin ) m_coin = 999999;
		}
	}
	
	private static int	m_nLevel;
	/// <summary>
	/// Level is capped at 68: the setter logs larger values and keeps the old level. Values from 0
	/// to 68, and negative values, are stored as given.
	/// </summary>
	public static int	nLevel
	{
		get { return m_nLevel; }
		set 
		{ 
			if( value > 68 )
			{
				DebugMessageMgr.Log("Error :: nLevel "+value);
				return;
			}
			m_nLevel  = value; 
		}
	}
	public static int	mExp = 0;
	public static int	m_nRelativeClassRank = 0;
	public static byte	m_LevelType = 0;
	/// <summary>
	/// Holds year*100+month; Save writes it, and Load compares it with the current month to decide
	/// whether MaxMeter and the first checksum still apply.
	/// </summary>
	public static int	m_LastSaveTime = 0;
	/// <summary>
	/// Offline gains are capped at 999 coin, 11 cash and 9999 exp by CalcExpCoin, LimitCheck and
	/// Save, and they count toward the first save checksum.
	/// </summary>
	public static int	m_nObtained_Offline_Coin;
	public static int	m_nObtained_Offline_Cash;
	public static int	m_nObtained_Offline_Exp;
	/// <summary>
	/// Clears the ranking stats (max meter, wins, losses, best streak) and saves at once; the
	/// current win streak is left untouched.
	/// </summary>
	public static void Reset_ByRanking_InitializeDay()
	{
		m_MaxMeter = 0;
		m_nWinCount = 0;
		m_nLostCount = 0;
		m_Straight_Win_Count_Max = 0;
		Save(" Reset_ByRanking_InitializeDay ");
	}

	/// <summary>
	/// Puts the whole profile into its start-of-session state. The free item slots get their fixed
	/// codes 40000014 to 40000019 here, and these are the same codes SetEquipItem_ActuallyEffect
	/// and ApplyItem use. StageData and emblems get fresh instances, so this must run before
	/// CurrentMapCode is set or Save is called.
	/// </summary>
	public static void Init()
	{
		RankMgr_Friends.Initialze();
		m_AdvMapLoad.ClearAdventureMapLoadInfo();
		Set_IsAbnormalGameExit(false, 0);
		m_ReserveResetRankingAlram = false;
		
		m_LastSaveTime = 0;
		nLevel = 0;
		
		Sequence_Number_forServerLog = 0;
		for( int i = 0; i < 2; ++i )
		{
			m_CountOfRemainBlock[i] = 0;
		}
		// 99 is the start value for the received count; the same initializer is used on the field.
		m_Receive_CountOfRemainBlock = 99;
		m_CurrentRank_InGame = 0;
		m_IsFightToFriend = false;
		m_Invite.Host_Name = string.Empty;
		m_Invite.Host_MemberNo = 0;
		m_Invite.Guest_Name = string.Empty;
		m_Invite.Guest_MemberNo = 0;
		m_Invite.Room_ID = -1;
		m_Invite.Channel_ID = -1;
		TryLogin_OnUnityEditor = false;
		m_ChannelID = 0;
		m_IsTutorial = false;
		
		for( int i = 0; i < 6; ++i )
		{
			// Slot i gets code 40000014+i, so later lookups by item code in the Pop, Push, Set and
			// Get helpers find exactly one slot for each of the six codes.
			m_FreeEquipItem[i].Code = 40000014+(uint)i;
			m_FreeEquipItem[i].Count = 0;
		}
		
		Clear_EquipItem(true);
		m_UID = 9999;
		m_MemberNo = 0;
		m_NickName = DefaultNickName;
		
		m_MapDiffiCulty = MapData_Multi.Difficulty.easy;
		m_IsMultiWin = false;
		m_IsMultiWin_Enemy = false;
		m_BlockSetNum = 0;
		m_StageData = new MyStage();
		m_CurrentMode = Constants.eGameMode.Adventure;
		mMyEmblems = new MyEmblems();
		m_CurrentMapCode_DG = 0;
		
		m_nObtained_Offline_Coin = 0;
		m_nObtained_Offline_Cash = 0;
		m_nObtained_Offline_Exp = 0;
		m_LastLoginDate = 0;
		m_PrincessName = string.Empty;
		m_MaxMeter = 0;
		m_nCash = 0;
		m_nCoin = 0;
		nLevel = 0;
		mExp = 0;
		
		m_NowPlayTime = 0;
		m_nTodayConnectionCount = 0;
		m_nEmblemFromDartCount = 0;
		m_nPlayCountUsingCashBlock = 0;
		m_nJoypotBuyCount = 0;
		m_nJoypotMakeCharCount = 0;
		m_nJoypotThreeCharPerLine = 0;
		
		m_nWinCount = 0;
		m_nLostCount = 0;
		
		m_nFriendCount = 0;
		
		// Same year*100+month format as m_LastSaveTime.
		mLastRankResetNoticedMonth = System.DateTime.Now.Year*100+System.DateTime.Now.Month;
		
		m_nRelativeClassRank = 0;
		m_LevelType = 0;
		
		for(int i = 0; i < 5; ++i)
		{
			m_IsStoryBoardOpen[i] = false;
		}
	}
	
	/// <summary>
	/// CalculateClearGrade
	/// </summary>
	public static void CalculateClearGrade()
	{
		// Each of these two wrappers does nothing while no stage data exists.
		if( m_StageData != null )
			m_StageData.CalculateClearGrade();
	}
	public static void CheckCurMapGrade()
	{
		if( m_StageData != null )
		m_StageData.CheckCurMapGrade();
	}

	/// <summary>
	/// Sets mLastObtained_Coin and gives out exp, coin and possible level-ups for the game that
	/// just ended in m_CurrentMode. At level 68 it returns before anything is reset, so
	/// mLastObtained_Coin keeps its previous value. Adventure rewards grow with the stage number,
	/// Nonstop rewards are summed over meter bands, and Multi gives nothing. The result is then
	/// applied either with offline caps or with server updates.
	/// </summary>
	public static void CalcExpCoin()
	{
		if( nLevel == 68 )
		{
			return;
		}
		
		int ExpCount = 0;
		mLastObtained_Coin = 0;
		
		if( m_CurrentMode == Constants.eGameMode.Adventure )
		{
			if( 4 <= (int)ST<G5_Score_Manager>.inst().M_eClearGrade )
			{
				DebugMessageMgr.Log("ERROR ::  CalcExpCoin ");
			}
			
			// The clear grade is used as an index into the grade tables. Grades outside 0 to 3
			// abort with no reward, because index 4 of the coin table is kept as the default
			// payout.
			int iGrade = (int)ST<G5_Score_Manager>.inst().M_eClearGrade;
			
			if( iGrade >= 4 || iGrade < 0 )
			{
				Debug.LogError("CalcExpCoin ClearGrade :"+iGrade);
				return;
			}

			// Exp is the per-grade value times the 1-based stage; for example, grade 2 on stage
			// index 4 gives mExpPerMapGrade[2]*5.
			ExpCount = DataManager.mExpPerMapGrade[iGrade]
				* (m_StageData.CurrentStage+1);

			MyMap CurMap = m_StageData.GetCurMap();
			
			if( CurMap == null )
			{
				Debug.LogError("MapIsNull Stage :"+m_StageData.CurrentStage+", Code :"+m_StageData.CurrentMapCode);
				return;
			}
			
			ST<Util>.inst().Log(iGrade+"  CalcExpCoin  "+(int)CurMap.mapGrade);
			// Full coin is paid only when this clear beats the grade already stored on the map.
			// Otherwise the fixed amount in slot 4 of the coin table is paid.
			if( iGrade > (int)CurMap.mapGrade )
			{
				mLastObtained_Coin = (uint)(DataManager.mCoinPerMapGrade[iGrade] * (m_StageData.CurrentStage+1));
			}
			else
			{
				// Same Grade or If it was cleared with a Higher Grade,
				// DefaultCoin will be gotten.
				mLastObtained_Coin = (uint)DataManager.mCoinPerMapGrade[4];
			}
		}
		else if( m_CurrentMode == Constants.eGameMode.Nonstop )
		{
			// Exp and coin both use a tiered rate by meter. Entry j-1 sets the rate for meters
			// from its mMeter up to entry j's mMeter, and the last entry's rate has no upper
			// limit. For example, with meters 0/100/300 and rates 1/2/3, a clear of 250 gives
			// 100*1+150*2 = 400, and a clear of 500 gives 100+400+200*3 = 1100. Each list needs at
			// least one entry.
			int ClearMeter = G5_BlockMgr.GetClearMeter();

			int j = 1;
			List<DgExp> ListDgExp = DataManager.mDgExp;
			while( true )
			{
				if( j == ListDgExp.Count )
				{
					ExpCount += (ClearMeter-ListDgExp[j-1].mMeter) * ListDgExp[j-1].mExp;
					break;
				}

				if( ClearMeter <= ListDgExp[j].mMeter )
				{
					ExpCount += (ClearMeter-ListDgExp[j-1].mMeter) * ListDgExp[j-1].mExp;
					break;
				}

				ExpCount += (ListDgExp[j].mMeter-ListDgExp[j-1].mMeter) * ListDgExp[j-1].mExp;

				++j;
			}

			j = 1;
			List<DgCoin> ListDgCoin = DataManager.mDgCoin;
			while( true )
			{
				if( j == ListDgCoin.Count )
				{
					mLastObtained_Coin += (uint)((ClearMeter-ListDgCoin[j-1].mMeter) * ListDgCoin[j-1].mCoin);
					break;
				}
				
				if( ClearMeter <= ListDgCoin[j].mMeter )
				{
					mLastObtained_Coin += (uint)((ClearMeter-ListDgCoin[j-1].mMeter) * ListDgCoin[j-1].mCoin);
					break;
				}
				
				mLastObtained_Coin += (uint)((ListDgCoin[j].mMeter - ListDgCoin[j-1].mMeter) * ListDgCoin[j-1].mCoin);
				
				++j;
			}
		}
		else if( m_CurrentMode == Constants.eGameMode.Multi )
		{
			mLastObtained_Coin = 0;
			ExpCount = 0;
		}

		// Offline path: rewards are limited by the running offline totals, so that together they
		// do not exceed 999 coin, 9999 exp and 11 cash.
		if( ST<G5_NetMgr>.inst().IsConnectGameServer() == false )
		{
			//오프라인 Coin, Cash, Exp에 대한 체크
			if( m_nObtained_Offline_Coin > 999 ) m_nObtained_Offline_Coin = 999;

			// Only the remaining allowance is added; for example, with 950 already counted and 80
			// earned, 49 coins are added and the total becomes 999.
			if( m_nObtained_Offline_Coin + mLastObtained_Coin > 999 )
			{
				m_nCoin += 999-m_nObtained_Offline_Coin;
				m_nObtained_Offline_Coin = 999;
			}
			else
			{
				m_nObtained_Offline_Coin += (int)mLastObtained_Coin;
				m_nCoin += (int)mLastObtained_Coin;
			}
			
			m_nPrevExp = mExp;
			
			if( m_nObtained_Offline_Exp > 9999 ) m_nObtained_Offline_Exp = 9999;
			
			// Exp uses the same remaining-allowance rule as coin; for example, 9900 counted plus
			// 300 earned adds 99.
			if( ExpCount + m_nObtained_Offline_Exp >= 9999 )
			{
				mExp += 9999-m_nObtained_Offline_Exp;
				m_nObtained_Offline_Exp = 9999;
			}
			else
			{
				m_nObtained_Offline_Exp += ExpCount;
				mExp += ExpCount;
			}
			
			m_bIsLeveUp = false;
			
			// level up
			if( nLevel < 68 && nLevel < 57 && mExp >= DataManager.GetExp_ByLevel(m_nLevel+1) )
			{
				++nLevel;
				m_bIsLeveUp = true;
			}
			
			// At level 57, reaching 1700000 exp removes that amount and moves the player to level
			// type 1 with relative class rank 100, with no level change.
			if( nLevel == 57 && mExp >= 1700000 )
			{
				mExp -= 1700000;
				m_LevelType = 1;
				m_nRelativeClassRank = 100;
			}
			
			// Each offline level-up pays 1 cash until 11 offline cash have been counted; after
			// that it pays nothing.
			if( m_bIsLeveUp && nLevel < 58 )
			{
				if( m_nObtained_Offline_Cash >= 11 )
				{
					m_nObtained_Offline_Cash = 11;
				}
				else
				{
					++m_nObtained_Offline_Cash;
					++m_nCash;
				}
			}
		}
		else
		{
			// Online path: the per-game reward is clamped to 999 coin and 9999 exp, and both
			// amounts are reported to the server. They are still added to the offline totals.
			if( mLastObtained_Coin > 999 ) mLastObtained_Coin = 999;

			if( ExpCount > 9999 ) ExpCount = 9999;

			m_nPrevExp = mExp;

			mExp += ExpCount;
			
			ST<G5_NetMgr>.inst().SendREQ_SET_UPDATE_LEVEL_INFO((int)ExpCount);
			
			m_nObtained_Offline_Exp += ExpCount;
			
			m_bIsLeveUp = false;
			
			// level up
			if( nLevel < 68 && nLevel < 57 && mExp >= DataManager.GetExp_ByLevel(m_nLevel+1) )
			{
				++nLevel;
				
				// This check is always true after a level-up from below 57, so each online
				// level-up pays 1 cash.
				if( nLevel < 58 )
					++m_nCash;
				m_bIsLeveUp = true;
			}
			
			if( nLevel == 57 && mExp >= 1700000 )
			{
				mExp -= 1700000;
				m_LevelType = 1;
				m_nRelativeClassRank = 100;
			}
			
			m_nCoin += (int)mLastObtained_Coin;
			ST<G5_NetMgr>.inst().SendREQ_ADD_JUNGLE_COIN_UPDATE((int)mLastObtained_Coin);
			
			m_nObtained_Offline_Coin += (int)mLastObtained_Coin;
		}
	}

	public static uint	mLastObtained_Coin	= 0;
	public static MyEmblems	mMyEmblems = null;
	/// <summary>
	/// At the cap of 68 this returns the threshold of the current level, because no next level
	/// exists.
	/// </summary>
	public static int	GetNextLevelExp()
	{
		if( nLevel == 68 )
			return DataManager.GetExp_ByLevel(nLevel);
		
		return DataManager.GetExp_ByLevel(nLevel+1);
	}
	public static int	GetCurExp()
	{
		return mExp;
	}
	/// <summary>
	/// Fraction of the way from the current level's threshold to the next one, using mExp. It
	/// returns 1 at the cap and is not clamped to 0 or 1.
	/// </summary>
	public static float GetNextLevelRate()
	{
		if( nLevel == 68 )
			return 1;
		
		int curExp = DataManager.GetExp_ByLevel(nLevel);
		
		float rate = (float)(mExp-curExp) / (float)(DataManager.GetExp_ByLevel(nLevel+1)-curExp);
		
		return rate;
	}
	
	
	/// <summary>
	/// Four-element arrays; this class does not write to them beyond allocating them.
	/// </summary>
	public static int[]	m_nDungeonMeterCountByLevel = new int[4];
	public static int[]	m_nDungeonMaxTimeCountByLevel = new int[4];
	public static uint[]		m_CountOfRemainBlock = new uint[2];
	public static uint			m_Receive_CountOfRemainBlock = 99;
	/// <summary>
	/// The setter splits the map code into three digits. (code-50000000)/10000 gives a number whose
	/// hundreds digit is the map mode, tens digit the hint auto-change mode and ones digit the hint
	/// mode; for example, 51230000 gives 123, that is 1, 2 and 3. m_StageData must not be null when
	/// the setter runs.
	/// </summary>
	public static uint			CurrentMapCode	{
		get { return m_CurrentMapCode_DG; }
		set { m_CurrentMapCode_DG = value;
			  uint MapCount = (m_CurrentMapCode_DG-50000000)/10000;
			  m_StageData.btMapMode = (byte)(MapCount / 100);
			  m_StageData.btHintAutoChangeMode = (byte)((MapCount % 100)/10);
			  m_StageData.btHintMode = (byte)(MapCount % 10); }
				}
	public static int	m_nWinCount			= 0;
	public static int	m_Straight_Win_Count_Current	= 0;
	public static int	m_Straight_Win_Count_Max		= 0;
	public static int	m_nLostCount			= 0;
	public static int	m_nTodayConnectionCount		= 0;
	public static int	m_nFriendCount			= 0;
	public static int	m_nEmblemFromDartCount		= 0;
	public static int	m_nPlayCountUsingCashBlock	= 0;
	public static int	m_nJoypotBuyCount			= 0;
	public static int	m_nJoypotMakeCharCount		= 0;
	public static int	m_nJoypotThreeCharPerLine	= 0;
	
	public static int	m_MaxMeter			= 0;
	public static long			m_LastLoginDate		= 0;
	public static string		m_PrincessName		= string.Empty;
	public static bool			m_IsRecommend		= false;
	public static bool			m_IsOpenAdvStory	= false;
	public static bool			m_IsOpenNonstopStory= false;
	public static bool mBgmOn			= true;
	public static bool mSoundOn			= true;
	public static bool mVibOn			= true;
	public static bool mJoypotAlarmOn	= false;
	public static bool mDartAlarmOn		= true;
	public static bool mFriendAlarmOn	= true;
	
	/// <summary>
	/// Not touched by Init, ResetData, Load or Save here.
	/// </summary>
	public static int	m_nContinuousLossCount = 0;
	
	public static int	m_ReachNot_StreakCount = 0;
	/// <summary>
	/// Starts at 1, unlike the other streak counters.
	/// </summary>
	public static int	m_SameGrade_StreakCount = 1;
	public static uint		m_PrevMapCode = 0;
	public static MyMap.Grade	m_PrevMapGrade = MyMap.Grade.None;
	
	public static int		mDartCount = 0;
	public static int		mDartCode = 0;
	public static int		mDartThrow_PassedTimeSec = 0;
	public static byte		mIsChargedDart = 0;
	public static long		mServerTime = 0;
	public static long		mDartThrowDate = 0;
	public static bool		m_RareGoldenBell			= false;
	public static bool		m_TimeUp					= false;
	public static bool		m_RareBlockSet				= false;
	public static bool		m_BettingUpgrade			= false;
	public static bool		m_InfiniteMixHint			= false;
	public static bool		m_MysteryBomb				= false;
	public static uint		m_BlockSetNum				= 0;
	/// <summary>
	/// Three equip slots, each holding an item code or 0 for empty.
	/// </summary>
	private static int[]	m_EquipItem					= new int[3];
	/// <summary>
	/// Six free-item slots of code and count; Init sets the codes, and ResetData zeroes only the
	/// counts.
	/// </summary>
	public static HAVE_ITEM_INFO[]	m_FreeEquipItem	= new HAVE_ITEM_INFO[6];
	public static bool		m_bIsLeveUp = false;
	public static List<Gift>	mGiftList = new List<Gift>();
	
	private static uint			m_CurrentMapCode_DG	= 0;
	
	public static uint			m_NextMapCode_DG	= 0;
	
	
	/// <summary>
	/// Uses up one free copy from the first slot with a matching code and a count above 0; if no
	/// slot matches, nothing happens.
	/// </summary>
	public static void Pop_FreeEquipItem(int _ItemCode)
	{
		for( int i = 0; i < 6; ++i )
		{
			if( m_FreeEquipItem[i].Code == _ItemCode && m_FreeEquipItem[i].Count > 0 )
			{
				--m_FreeEquipItem[i].Count;
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Overwrites the count of the first slot with a matching code; unknown codes are ignored.
	/// </summary>
	public static void Set_FreeEquipItem(int _ItemCode, int iCount)
	{
		for( int i = 0; i < 6; ++i )
		{
			if( m_FreeEquipItem[i].Code == _ItemCode )
			{
				m_FreeEquipItem[i].Count = (uint)iCount;
				break;
			}
		}
	}

	/// <summary>
	/// Adds one free copy; since codes are only set in Init, an unknown code is ignored.
	/// </summary>
	public static void Push_FreeEquipItem(int _ItemCode)
	{
		for( int i = 0; i < 6; ++i )
		{
			if( m_FreeEquipItem[i].Code == _ItemCode )
			{
				++m_FreeEquipItem[i].Count;
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns 0 both for an unknown code and for a slot with no copies.
	/// </summary>
	public static int Get_FreeEquipItem(int _ItemCode)
	{
		int Count = 0;
		for( int i = 0; i < 6; ++i )
		{
			if( m_FreeEquipItem[i].Code == _ItemCode )
			{
				Count = (int)m_FreeEquipItem[i].Count;
				
				break;
			}
		}
		
		return Count;
	}
	
	
	/// <summary>
	/// Turns off all item effects and empties the equip slots. The shop wish list is cleared only
	/// when asked, so ApplyEquipItem can rebuild the slots from that list.
	/// </summary>
	public static void Clear_EquipItem(bool _IsClearWishList)
	{
		m_RareGoldenBell		= false;
		m_TimeUp				= false;
		m_RareBlockSet			= false;
		m_BettingUpgrade		= false;
		m_InfiniteMixHint		= false;
		m_MysteryBomb			= false;
		m_BlockSetNum			= 0;
		
		for( int i = 0; i < 3; ++i )
		{
			m_EquipItem[i] = 0;
		}
		
		if( _IsClearWishList )
			G5_ItemShop.ClearWishList();
	}
	
	/// <summary>
	/// Out-of-range indexes are reported to the server and read as an empty slot (0).
	/// </summary>
	public static int	Get_EquipItem( int _Index )
	{
		if( _Index < 0 || _Index >= 3 )
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Get_EquipItem Error : "+_Index);
			return 0;
		}
		
		return m_EquipItem[_Index];
	}
	
	/// <summary>
	/// Turns the item's effect off before clearing the first slot that holds its code.
	/// </summary>
	public static void Pop_EquipItem(int _ItemCode)
	{
		SetEquipItem_ActuallyEffect(_ItemCode, false);
		for( int i = 0; i < 3; ++i )
		{
			if( _ItemCode == m_EquipItem[i] )
			{
				m_EquipItem[i] = 0;
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Returns 1 after storing the code in the slot and turning its effect on. It returns 0 for an
	/// index of 3 or more; this method does not check for negative indexes.
	/// </summary>
	public static int Push_EquipItem(int _ItemCode, int _Index)
	{
		if( _Index >= 3 )
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Get_EquipItem Error : "+_Index);
			return 0;
		}
		
		m_EquipItem[_Index] = _ItemCode;
		SetEquipItem_ActuallyEffect(_ItemCode, true);
		return 1;
	}
	
	/// <summary>
	/// Maps each of the six item codes to its flag and reports unknown codes. It then recomputes
	/// m_BlockSetNum from the flags: 1 for the golden bell plus 2 for the rare block set, so both
	/// together give 3.
	/// </summary>
	private static void SetEquipItem_ActuallyEffect(int _ItemCode, bool Adjust)
	{
		switch( _ItemCode )
		{
		case 40000014:	//		금 방울소리 작게
			m_RareGoldenBell = Adjust;
			break;
		case 40000015:	//		나팔
			m_TimeUp = Adjust;
			break;
		case 40000016:	//		포장지
			m_RareBlockSet = Adjust;
			break;
		case 40000017:	//		배팅 Up
			m_BettingUpgrade = Adjust;
			break;
		case 40000018:	//		셔플무제한
			m_InfiniteMixHint = Adjust;
			break;
		case 40000019:	//		신비의 폭탄
			m_MysteryBomb = Adjust;
			break;
		default:
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("SetEquipItem_ActuallyEffect  Wrong!!!! : "+_ItemCode);
			break;
		}

		m_BlockSetNum = 0;

		if( m_RareGoldenBell )
			++m_BlockSetNum;

		if( m_RareBlockSet )
			m_BlockSetNum += 2;
	}
	
	/*		NEW EMBLEM		*/
	public static bool isHaveEmblem( int nEmblemIndex )
	{
		return mMyEmblems.HasEmblem(nEmblemIndex);
	}
	public static int GetEmblemLevel( int nEmblemIndex )
	{
		return mMyEmblems.GetLevel(nEmblemIndex);
	}
	public static void ClearEmblemNew( int nEmblemIndex )
	{
		mMyEmblems.ClearNewCheck(nEmblemIndex);
	}
	public static bool GetIsEmblemNew(int nEmblemIndex)
	{
		return mMyEmblems.GetIsNewEmblem(nEmblemIndex);
	}
	/*		NEW EMBLEM		*/
	
	
	
	/*		ALARM CHANGED		*/
	public static bool bChangedEmblem = true;
	/// <summary>
	/// Turns the lobby emblem alarm object on or off only when the value actually changes and the
	/// object exists; the field is updated in every case.
	/// </summary>
	public static bool m_bChangedEmblem
	{	set{
			if( bChangedEmblem != value )
			{
				if( G5_OneLobby.inst.m_EmblemAlram != null )
				{
					G5_OneLobby.inst.m_EmblemAlram.SetActiveRecursively(value);
				}
			}
			
			bChangedEmblem = value;
		}
		
	   get{   return bChangedEmblem;        }
	}
	
	
	
	public static bool bChangedJoy = false;
	public static bool m_bChangedJoy
	{	set{
			// The new value is stored before RefreshExclmataionMark is called, so the refresh sees
			// it; if nothing changed or no lobby object exists, only the field is set.
			if( bChangedJoy != value && G5_OneLobby.inst.m_JoyAlram != null )
			{
				bChangedJoy = value;
				G5_OneLobby.inst.RefreshExclmataionMark();
			}
			else
				bChangedJoy = value;
		}
		
	   get{   return bChangedJoy;        }
	}
	
	
	
	public static bool bChangedDart = false;
	/// <summary>
	/// Unlike the other alarm properties, this one only stores the value and does not touch the
	/// lobby.
	/// </summary>
	public static bool m_bChangedDart
	{	set{
				bChangedDart = value;
		}
		
	   get{   return bChangedDart;        }
	}
	
	
	
	public static bool bChangedGift = false;
	public static bool m_bChangedGift
	{	set{
			// Works like the emblem alarm: the gift alarm object is toggled only on a real change.
			if( bChangedGift != value && G5_OneLobby.inst.m_GiftAlram != null )
			{
				G5_OneLobby.inst.m_GiftAlram.SetActiveRecursively(value);
			}
			
			bChangedGift = value;
		}
		
	   get{   return bChangedGift;        }
	}
	/*		ALARM CHANGED		*/
	public static void ApplyItem( int nItemCode )
	{
		ItemData data = DataManager.GetItemData(nItemCode);
		switch( data.mType )
		{
		case ItemData.Type.CoinCoupon:
			m_nCoin += data.mValue;
			break;
		case ItemData.Type.Exp:
			mExp += data.mValue;
			ST<G5_NetMgr>.inst().SendREQ_LEVEL_INFO();
			break;
		case ItemData.Type.CoinGiftCard:
			m_nCoin += data.mValue;
			break;
		case ItemData.Type.CashGiftCard:
			m_nCash += data.mValue;
			break;
		case ItemData.Type.RareBell:
			Push_FreeEquipItem(40000014);
			break;
		case ItemData.Type.TimeUpAdv:
			Push_FreeEquipItem(40000015);
			break;
		case ItemData.Type.RareBlock:
			Push_FreeEquipItem(40000016);
			break;
		case ItemData.Type.BettingUp:
			Push_FreeEquipItem(40000017);
			break;
		case ItemData.Type.UnlimitHintAndMix:
			Push_FreeEquipItem(40000018);
			break;
		case ItemData.Type.MysteryBomb:
			Push_FreeEquipItem(40000019);
			break;
		case ItemData.Type.CashDart:
			break;
		case ItemData.Type.TimeUpNonStop:
			break;
		case ItemData.Type.CashCoupon:
			m_nCash += data.mValue;
			break;
		}
	}
	
	/// <summary>
	/// Rebuilds the profile from the save file. ResetData runs first, so every early return leaves
	/// defaults behind. The read order must match Save field for field: version, month stamp, login
	/// date, name, the encoded economy values, checksum 1, the sub-system blocks, the counters,
	/// checksum 2, then flags, rank, friends and dart timing. A failed checksum zeroes the
	/// protected values, shows a popup and stops reading, so later sections stay at their defaults.
	/// </summary>
	public static void Load()
	{
		ResetData();

		// A missing save directory is created, and the load ends with default values.
		if(!Directory.Exists(directoryPath))
		{
			Directory.CreateDirectory(directoryPath);
			return;
		}
		
		if(!File.Exists(filePath + fileName)) return;
		
		FileStream fs				= new FileStream(filePath + fileName, FileMode.Open, FileAccess.Read);
		if (fs == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("FileStram NuLL!! DataLoad Failed ");
			return;
		}

		BinaryReader reader			= new BinaryReader(fs);
		if (reader == null)
		{
			fs.Close();
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("BinaryReader NuLL!! DataLoad Failed ");
			return;
		}

		int nCode					= reader.ReadInt32();

		// Only files written with the current VERSION ordinal are accepted; any other value shows
		// a popup and keeps the defaults.
		if( nCode != (int)VERSION.CURRENT )
		{
			reader.Close();
			fs.Close();

			GlobalPopup.Popup("SaveData Version Error!  Delete [ PPZ ] !!!");
			return;
		}

		m_LastSaveTime				= reader.ReadInt32();
		m_LastLoginDate         	= reader.ReadInt64();
		m_PrincessName				= reader.ReadString();

		// Economy strings go through the same Constants.Encrypt call used when writing, then are
		// parsed as integers, so a string that cannot be parsed throws here.
		m_MaxMeter					= Int32.Parse(Constants.Encrypt(reader.ReadString()));
		
		int nCurDate = DateTime.Today.Year*100 + DateTime.Today.Month;
		
		bool IsSkipCheck = false;
		
		// A save from another month resets MaxMeter to 0 and skips the first checksum, because the
		// checksum was computed with the old meter.
		if( nCurDate - m_LastSaveTime != 0 )
		{
			m_MaxMeter = 0;
			IsSkipCheck = true;
		}
		
		if( m_MaxMeter > 9999 ){  m_MaxMeter = 9999; }

		m_nCash                     = Int32.Parse(Constants.Encrypt(reader.ReadString()));
		m_nCoin                     = Int32.Parse(Constants.Encrypt(reader.ReadString()));

		nLevel		                = reader.ReadInt32();
		mExp        				= reader.ReadInt32();

		m_nObtained_Offline_Coin	= Int32.Parse(Constants.Encrypt(reader.ReadString()));
		m_nObtained_Offline_Cash	= reader.ReadInt32();
		m_nObtained_Offline_Exp		= reader.ReadInt32();

		// Any negative protected value zeroes all economy fields and stops the load.
		if( m_nCash < 0 || m_nCash < 0 || nLevel < 0 || mExp < 0 || m_nObtained_Offline_Coin < 0
		   || m_nObtained_Offline_Exp < 0 )
		{
			m_MaxMeter                  = 0;
			m_nCash                     = 0;
			m_nCoin                     = 0;
			nLevel		                = 0;
			mExp        				= 0;
			m_nObtained_Offline_Coin	= 0;
			m_nObtained_Offline_Cash	= 0;
			m_nObtained_Offline_Exp		= 0;

			GlobalPopup.Popup(70000219);
			reader.Close();
			fs.Close();
			return;
		}
		
		if(ST<Util>.inst().IsLoging == true) ST<Util>.inst().Log(" Load========== \n"+
																 "Level : " + nLevel + "\n  m_nCoin : " + m_nCoin + "\n  m_nCash : " + m_nCash + 
					"\n m_nObtained_Offline_Coin : " + m_nObtained_Offline_Coin + " \n m_nObtained_Offline_Cash : " + 
					m_nObtained_Offline_Cash + " \n m_nObtained_Offline_Exp : " + m_nObtained_Offline_Exp + "\n MaxMeter" + m_MaxMeter);

		// Must use the same formula as Save: the sum of MaxMeter, cash%10000, coin%10000, level,
		// exp%10000 and the three offline values. For example, meter 120, cash 12345, coin 500,
		// level 10, exp 23456 and offline 100/2/300 give 120+2345+500+10+3456+100+2+300 = 6833.
		ulong CompareData = 0;
		CompareData += (ulong)(m_MaxMeter);
		CompareData += (ulong)m_nCash % 10000;
		CompareData += (ulong)m_nCoin % 10000;
		CompareData += (ulong)nLevel;
		CompareData += (ulong)mExp % 10000;
		CompareData += (ulong)m_nObtained_Offline_Coin;
		CompareData += (ulong)m_nObtained_Offline_Cash;
		CompareData += (ulong)m_nObtained_Offline_Exp;
		
		ulong ComparedData = reader.ReadUInt64();
		
		if( IsSkipCheck == false )
		if( ComparedData != CompareData )
		{
			m_MaxMeter                  = 0;
			m_nCash                     = 0;
			m_nCoin                     = 0;
			nLevel		                = 0;
			mExp        				= 0;
			m_nObtained_Offline_Coin	= 0;
			m_nObtained_Offline_Cash	= 0;
			m_nObtained_Offline_Exp		= 0;

			reader.Close();
			fs.Close();

			GlobalPopup.Popup(70000176);
			return;
		}
		
		// Each sub-system reads its own block from the same reader, in the order Save wrote them.
		m_StageData.Load( reader );
		mMyEmblems.Load( reader );
		ST<G5_GameGuideMgr>.inst().Load(reader);
		JoySys.LoadOffLineData( reader );
		
		// This slot holds m_NowPlayTime as written by Save and is read back into m_LastPlayTime.
		m_LastPlayTime				= reader.ReadInt32();
		m_nTodayConnectionCount		= reader.ReadInt32();
		m_nEmblemFromDartCount		= reader.ReadInt32();
		m_nPlayCountUsingCashBlock	= reader.ReadInt32();
		m_nJoypotBuyCount			= reader.ReadInt32();
		m_nJoypotMakeCharCount		= reader.ReadInt32();
		m_nJoypotThreeCharPerLine	= reader.ReadInt32();
		
		m_nWinCount					= reader.ReadInt32();
		m_nLostCount				= reader.ReadInt32();
		
		// The second checksum is a plain sum of the eight counters just read.
		CompareData = 0;
		CompareData += (ulong)(m_nTodayConnectionCount);
		CompareData += (ulong)(m_nEmblemFromDartCount);
		CompareData += (ulong)(m_nPlayCountUsingCashBlock);
		CompareData += (ulong)(m_nJoypotBuyCount);
		CompareData += (ulong)(m_nJoypotMakeCharCount);
		CompareData += (ulong)(m_nJoypotThreeCharPerLine);
		CompareData += (ulong)m_nWinCount;
		CompareData += (ulong)m_nLostCount;
		
		ComparedData = reader.ReadUInt64();
		
		// On mismatch, the economy fields, the counters and both win streaks are cleared before
		// returning.
		if( ComparedData != CompareData )
		{
			m_MaxMeter                  = 0;
			m_nCash                     = 0;
			m_nCoin                     = 0;
			nLevel		                = 0;
			mExp        				= 0;
			m_nObtained_Offline_Coin	= 0;
			m_nObtained_Offline_Cash	= 0;
			m_nObtained_Offline_Exp		= 0;
			
			m_nTodayConnectionCount		= 0;
			m_nEmblemFromDartCount		= 0;
			m_nPlayCountUsingCashBlock	= 0;
			m_nJoypotBuyCount			= 0;
			m_nJoypotMakeCharCount		= 0;
			m_nJoypotThreeCharPerLine	= 0;
			
			m_nWinCount					= 0;
			m_nLostCount				= 0;
			
			m_Straight_Win_Count_Current = 0;
			m_Straight_Win_Count_Max = 0;
			
			reader.Close();
			fs.Close();

			GlobalPopup.Popup(70000176);
			return;
		}
		
		mLastRankResetNoticedMonth	= reader.ReadInt32();
		
		m_IsRecommend				= reader.ReadBoolean();
		m_IsOpenAdvStory			= reader.ReadBoolean();
		m_IsOpenNonstopStory		= reader.ReadBoolean();
		
		m_LocalInfo					= reader.ReadInt32();
		m_nRelativeClassRank		= reader.ReadInt32();
		m_LevelType					= reader.ReadByte();
		
		m_nFriendCount				= reader.ReadInt32();
		
		int nDay						= reader.ReadInt32();
		int nTime						= reader.ReadInt32();
		mDartThrow_PassedTimeSec    = reader.ReadInt32();
		mDartCount                  = reader.ReadInt32();
		
		ST<Util>.inst().Log("nDay "+nDay+ " nTime "+nTime);
		// Each stored integer is split into three fields by dividing by 10000 and 100. The six
		// fields build a DateTime, and the seconds between now and it are added to the saved dart
		// timer.
		int nHour = nDay/10000;
		int nMin = (nDay%10000)/100;
		int nSec = nDay%100;
		int nYear = nTime/10000;
		int nMonth = (nTime%10000)/100;
		int nDay2 = nTime%100;
		
		DateTime beforeDay = new DateTime(nHour, nMin, nSec, nYear, nMonth, nDay2);
		TimeSpan time = System.DateTime.Now - beforeDay;
		mDartThrow_PassedTimeSec += (int)time.TotalSeconds;
		
		// More than an hour of dart time either grants one dart when none is held, restarting the
		// timer, or is held at 3600 when a dart is already waiting.
		if( mDartThrow_PassedTimeSec > 3600 )
		{
			if( mDartCount >= 1 )
				mDartThrow_PassedTimeSec = 3600;
			else
			{
				mDartThrow_PassedTimeSec = 0;
				++mDartCount;
			}
		}

		reader.Close();
		fs.Close();
		
		// The backup copy is filled only after a full, successful load.
		m_SaveBackupInfo.m_MemberNo = m_MemberNo;
		m_SaveBackupInfo.m_PrincessName = m_PrincessName;
		m_SaveBackupInfo.m_MaxMeter = m_MaxMeter;
		m_SaveBackupInfo.m_nCoin = m_nCoin;
		m_SaveBackupInfo.nLevel = nLevel;
		m_SaveBackupInfo.mExp = mExp;
		m_SaveBackupInfo.m_nObtained_Offline_Coin =	m_nObtained_Offline_Coin;
		m_SaveBackupInfo.m_nObtained_Offline_Exp =	m_nObtained_Offline_Exp;
	}

	/// <summary>
	/// Removes the save file when both the directory and the file exist. A failure to delete is
	/// logged and not rethrown.
	/// </summary>
	public static void Delete()
	{
		if( !Directory.Exists(directoryPath) ) return;
		
		if( !File.Exists(filePath + fileName) ) return;
		
		string fileFullPath = filePath + fileName;
		
		try
		{
			File.Delete(fileFullPath);
		}
		catch( Exception e )
		{
			ST<Util>.inst().Log("delete exception : " + e.ToString());
		}
	}
	
	/// <summary>
	/// An abnormal multiplayer exit skips everything. Otherwise rewards are computed before the
	/// emblem check, so emblems see the new level and coin, and Save then stores the combined
	/// result.
	/// </summary>
	public static void OnGameEnd()
	{
		if( m_CurrentMode == Constants.eGameMode.Multi && m_IsAbnormalGameExit )
			return;
		
		CalcExpCoin();
		mMyEmblems.CheckObtainEmblem();
		Save("  GlobalMyinfo OnGameEnd ");
	}

	public static bool			m_IsConnect_MakeCharacter = true;
	
	public static bool			m_bFindError = false;
	public static string		m_ErrorString = string.Empty;
	public static bool			m_IsAllStageInstallPayItem = true;
	public static string 		m_LoginIP = string.Empty;
	public static int			m_LastPlayTime				= 0;
	
	public static int			m_NowPlayTime = 0;
	public static int			m_nPrevExp	= 0;
	
	public static bool[] m_IsStoryBoardOpen = new bool[5];
	
	public static int			mLastRankResetNoticedMonth = 0;

	public static bool IsDefaultUser()
	{
		return m_MemberNo == 0;
	}
	
	/// <summary>
	/// Puts the multiplayer state back after a match: equipped items and the wish list, revenge
	/// counters, reconnector, enemy list and item shop.
	/// </summary>
	public static void Initiailize_MultiProperty()
	{
		Clear_EquipItem(true);
		G5_OneLobby.inst.DestroyObj_Immediately("g5_ef_gamestart");
		ST<G5_NetMgr>.inst().PacketUnLock(20014);
		G5_OneLobby.inst.m_IsPrevSceneIsMultiMatching = false;
		m_IsFightToFriend = false;
		m_IsRevenge = false;
		m_CountOfRevenge = 0;
		MultiReConnector.Off();
		MultiEnemyList.Pop();
		G5_ItemShop.Release(false);
		G5_ItemShop.m_Opened = false;
	}
	
	/// <summary>
	/// Applies the same offline caps that CalcExpCoin and Save use: 999 coin, 9999 exp and 11 cash.
	/// </summary>
	public static void LimitCheck()
	{
		if( m_nObtained_Offline_Coin > 999 )
		{
			m_nObtained_Offline_Coin = 999;
		}
		
		if( m_nObtained_Offline_Exp > 9999 )
		{
			m_nObtained_Offline_Exp = 9999;
		}
		
		if( m_nObtained_Offline_Cash > 11 )
		{
			m_nObtained_Offline_Cash = 11;
		}
	}

	/// <summary>
	/// Only the ordinal of CURRENT is written and compared, so adding a member before CURRENT
	/// changes its value and makes existing save files fail the version check in Load.
	/// </summary>
	public enum VERSION
	{
		V_2011_06_02_1400 = 0,
		V_2011_06_02_1500,
		V_2011_06_02_1844,
		V_2011_06_03_1825,
		V_2011_06_09_1649,
		V_2011_06_09_1656,
		V_2011_06_10_1252,
		V_2011_06_14_1104,
		V_2011_06_15_1918,
		V_2011_07_28_2000,
		V_2011_07_28_2140,
		V_2011_08_23_1130,
		V_2011_08_24_1130,
		V_2011_08_25_1241,
		V_2011_08_31_0504,
		V_2011_09_01_1202,
		V_2011_09_07_1802,
		V_2011_09_07_2042,
		V_2011_09_08_1603,
		V_2011_09_27_2117,
		V_2011_10_05_0627,
		V_2011_10_05_0701,
		V_2011_11_07_1051,
		V_2012_02_01_0608,
		V_2012_02_08_1109,
		V_2012_02_08_0322,
		V_2012_02_11_2227,
		CURRENT,
		COUNT
	}


	/// <summary>
	/// Returns the profile data that Load can fill to defaults and clears the stage, emblem, guide,
	/// item-manager and joy systems. Free item codes are kept and only their counts are zeroed. All
	/// four alarm flags are turned off through their properties, so the lobby objects update too.
	/// </summary>
	public static void ResetData()
	{
		ST<Util>.inst().Log("GlobalMyInfo.ResetData(----");
		RankMgr_Friends.Initialze();

		for( int i = 0; i < 6; ++i )
		{
			m_FreeEquipItem[i].Count = 0;
		}
		mDartCount			   = 0;
		mIsChargedDart         = 0;
		mServerTime            = 0;
		mDartThrowDate         = 0;
		mDartThrow_PassedTimeSec = 0;
		m_MapDiffiCulty = MapData_Multi.Difficulty.easy;
		m_ReserveResetRankingAlram = false;
		m_LastSaveTime = 0;
		ST<G5_Item_Manager>.inst().ResetData();
		m_LocalInfo            = 1;
		m_IsConnect_MakeCharacter = true;
		m_nCash				   = 0;
		m_nCoin				   = 0;
		nLevel				   = 0;
		mExp				   = 0;
		m_nObtained_Offline_Coin = 0;
		m_nObtained_Offline_Cash = 0;
		m_nObtained_Offline_Exp = 0;
		m_StageData.ResetData();
		mMyEmblems.ResetData();
		
		ST<G5_GameGuideMgr>.inst().ResetData();
		
		JoySys.mCurLine = 0;
		JoySys.ClearAllJoy();
		
		ResetAllAlarm();
		
		m_NowPlayTime				= 0;
		m_nTodayConnectionCount		= 0;
		m_nEmblemFromDartCount		= 0;
		m_nPlayCountUsingCashBlock	= 0;
		m_nJoypotBuyCount			= 0;
		m_nJoypotMakeCharCount		= 0;
		m_nJoypotThreeCharPerLine	= 0;
		m_LastLoginDate        		= 0;
		m_PrincessName         		= string.Empty;
		m_MaxMeter             		= 0;
		m_IsRecommend          		= false;
		m_IsOpenAdvStory       		= false;
		m_IsOpenNonstopStory       	= false;
		m_nWinCount                 = 0;
		m_nLostCount                = 0;
		m_nFriendCount              = 0;
		m_Straight_Win_Count_Current= 0;
		m_Straight_Win_Count_Max	= 0;
		m_nRelativeClassRank		= 0;
		m_LevelType					= 0;
		
		for(int i = 0; i < 5; ++i)
		{
			m_IsStoryBoardOpen[i] = false;
		}
	}
	
	/// <summary>
	/// Writes the whole profile over any existing file (FileMode.Create). It does nothing while
	/// m_bFindError is set or while stage data or emblems are null. The write order must stay the
	/// same as the read order in Load.
	/// </summary>
	public static void Save(string _where)
	{
		if( m_bFindError )
		{
			GlobalPopup.Popup( 70000220 );
			return;
		}
		
		if( m_StageData == null || mMyEmblems == null )
			return;

		if( m_SaveBackupInfo.m_PrincessName == m_PrincessName || m_SaveBackupInfo.m_MemberNo == m_MemberNo )
		{
			m_SaveBackupInfo.m_MaxMeter = m_MaxMeter;
			m_SaveBackupInfo.m_nCoin = m_nCoin;
			m_SaveBackupInfo.nLevel = nLevel;
			m_SaveBackupInfo.mExp = mExp;
			m_SaveBackupInfo.m_nObtained_Offline_Coin =	m_nObtained_Offline_Coin;
			m_SaveBackupInfo.m_nObtained_Offline_Exp =	m_nObtained_Offline_Exp;
		}
		
		if(!Directory.Exists(directoryPath)){ Directory.CreateDirectory(directoryPath);}
		string fileFullPath = filePath + fileName;
		
		FileStream fs = new FileStream(fileFullPath, FileMode.Create, FileAccess.Write);
		if (fs == null) 
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("FileStram NuLL!! DataSave Failed");
			return;
		}
		
		BinaryWriter writer = new BinaryWriter(fs);
		if (writer == null) 
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("BinaryWriter NuLL!! DataSave Failed");
			fs.Close();
			return;
		}
		
		int nCode = (int)VERSION.CURRENT;
		writer.Write(nCode);
		
		// The month stamp is refreshed on every save, so the next Load in the same month applies
		// the first checksum.
		m_LastSaveTime       = (DateTime.Today.Year)*100 + DateTime.Today.Month;
		
		writer.Write(m_LastSaveTime);
		writer.Write(m_LastLoginDate);
		writer.Write(m_PrincessName);
		
		writer.Write(Constants.Encrypt(""+m_MaxMeter));
		writer.Write(Constants.Encrypt(""+m_nCash));
		writer.Write(Constants.Encrypt(""+m_nCoin));
		
		writer.Write(nLevel);
		writer.Write(mExp);
		
		// Offline values are clamped before they are written, so the checksum below is computed
		// from the same values stored in the file.
		if( m_nObtained_Offline_Coin > 999 ) m_nObtained_Offline_Coin = 999;   // To Prevent Hacking.
		writer.Write(Constants.Encrypt(""+m_nObtained_Offline_Coin));
		
		if( m_nObtained_Offline_Cash > 11 ) m_nObtained_Offline_Cash = 11;     // To Prevent Hacking.
		writer.Write(m_nObtained_Offline_Cash);
		
		if( m_nObtained_Offline_Exp > 9999 ) m_nObtained_Offline_Exp = 9999;   // To Prevent Hacking.
		writer.Write(m_nObtained_Offline_Exp);
		
		ulong CompareData = 0;
		CompareData += (ulong)(m_MaxMeter);
		CompareData += (ulong)m_nCash % 10000;
		CompareData += (ulong)m_nCoin % 10000;
		CompareData += (ulong)nLevel;
		CompareData += (ulong)mExp % 10000;
		CompareData += (ulong)m_nObtained_Offline_Coin;
		CompareData += (ulong)m_nObtained_Offline_Cash;
		CompareData += (ulong)m_nObtained_Offline_Exp;
		writer.Write(CompareData);
		
		
		/*		SET PROPERTIES BY AlLOCATION *shouldn't change order of write		*/
		m_StageData.Save(writer);
		mMyEmblems.Save(writer);
		ST<G5_GameGuideMgr>.inst().Save(writer);
		JoySys.SaveOffLineData( writer );
		
		writer.Write(m_NowPlayTime);
		writer.Write(m_nTodayConnectionCount);
		writer.Write(m_nEmblemFromDartCount);
		writer.Write(m_nPlayCountUsingCashBlock);
		writer.Write(m_nJoypotBuyCount);
		writer.Write(m_nJoypotMakeCharCount);
		writer.Write(m_nJoypotThreeCharPerLine);
		
		writer.Write(m_nWinCount);
		writer.Write(m_nLostCount);
		
		CompareData = 0;
		CompareData += (ulong)m_nTodayConnectionCount;
		CompareData += (ulong)m_nEmblemFromDartCount;
		CompareData += (ulong)m_nPlayCountUsingCashBlock;
		CompareData += (ulong)m_nJoypotBuyCount;
		CompareData += (ulong)m_nJoypotMakeCharCount;
		CompareData += (ulong)m_nJoypotThreeCharPerLine;
		CompareData += (ulong)m_nWinCount;
		CompareData += (ulong)m_nLostCount;
		writer.Write(CompareData);
		
		writer.Write(mLastRankResetNoticedMonth);
		
		writer.Write(m_IsRecommend);
		writer.Write(m_IsOpenAdvStory);
		writer.Write(m_IsOpenNonstopStory);
		
		writer.Write(m_LocalInfo);
		writer.Write(m_nRelativeClassRank);
		writer.Write(m_LevelType);
		
		writer.Write(m_nFriendCount);
		// Date and time are packed as year*10000+month*100+day and hour*10000+minute*100+second,
		// and Load reads them back as its nDay and nTime values.
		DateTime Now = DateTime.Now;
		int nDay = Now.Year*10000+Now.Month*100+Now.Day;
		int nTime = Now.Hour*10000+Now.Minute*100+Now.Second;
		writer.Write(nDay);
		writer.Write(nTime);
		writer.Write(mDartThrow_PassedTimeSec);
		writer.Write(mDartCount);

		/*		SET PROPERTIES BY AlLOCATION		*/

		writer.Close();
		fs.Close();
	}

	
	public static string GetEmblemNameString(int nCode)
	{
		string strCode = StringMgr.GetName(nCode);
		return strCode;
	}
	
	/// <summary>
	/// Builds the emblem tooltip in three parts: the description filled with a count or value, a
	/// next-level label, and a progress line. Count-type emblems show the count for the owned
	/// level, or the first count when not owned. The label depends on m_nLevel being -1, 3 or
	/// something else, and appears only for emblems with a second level. The progress line is left
	/// empty for single-step emblems (first count 1, second count 0) or at level 3.
	/// </summary>
	public static string GetEmblemDescString(int nCode, bool _IsHasEmblem)
	{
		MyEmblem emblem = mMyEmblems.GetEmblem(nCode);
		
		string strDesc = "";
		
		string descCount = "";
		
		if( emblem.m_Data.m_eType == EmblemData.TYPE.ITEM_COMPOSITION_COUNT
		   || emblem.m_Data.m_eType == EmblemData.TYPE.WIN_COUNT
		   || emblem.m_Data.m_eType == EmblemData.TYPE.LOST_COUNT
		   || emblem.m_Data.m_eType == EmblemData.TYPE.CONTINUOUS_WIN_COUNT )
		{
			if( _IsHasEmblem )
				descCount = string.Format(StringMgr.GetDesc(nCode), emblem.m_Data.mCount[emblem.m_nLevel]);
			else
				descCount = string.Format(StringMgr.GetDesc(nCode), emblem.m_Data.mCount[0]);
		}
		else
		{
			descCount = string.Format(StringMgr.GetDesc(nCode), emblem.m_Data.mValue);
		}
		
		string nextLevel = "";
		if( emblem.m_Data.mCount[1] != 0 )
		{
			if( emblem.m_nLevel == -1 )
			{
				nextLevel = string.Format(StringMgr.GetName(70000144));
			}
            else if (emblem.m_nLevel == 3)
            {
				nextLevel = "";
			}
			else
			{
				nextLevel = string.Format(StringMgr.GetName(70000143));
			}
		}
		else
		{
			nextLevel = "";			
		}
		
		int CurCount = emblem.mCount;
		int NextNeedCount = mMyEmblems.GetNextCount(nCode);
		string curLevel;

		if( emblem.m_Data.m_eType == EmblemData.TYPE.ITEM_COMPOSITION_COUNT )
		{
    		curLevel = string.Format(StringMgr.GetDesc(70000148), NextNeedCount);
		}
		else if( emblem.m_Data.m_eType == EmblemData.TYPE.LEVEL )
		{
			curLevel = string.Format(StringMgr.GetDesc(70000023),CurCount,StringMgr.GetName(70000147),NextNeedCount,StringMgr.GetName(70000147));
		}
		else if( emblem.m_Data.m_eType == EmblemData.TYPE.FRIEND_COUNT )
		{
			curLevel = string.Format(StringMgr.GetDesc(70000023),CurCount,StringMgr.GetName(70000150),NextNeedCount,StringMgr.GetName(70000150));
		}
		else if( emblem.m_Data.m_eType == EmblemData.TYPE.WIN_COUNT )
		{
			curLevel = string.Format(StringMgr.GetDesc(70000023),CurCount,StringMgr.GetName(70000216),NextNeedCount,StringMgr.GetName(70000216));
		}
		else if( emblem.m_Data.m_eType == EmblemData.TYPE.LOST_COUNT )
		{
			curLevel = string.Format(StringMgr.GetDesc(70000023),CurCount,StringMgr.GetName(70000217),NextNeedCount,StringMgr.GetName(70000217));
		}
		else if( emblem.m_Data.m_eType == EmblemData.TYPE.CONTINUOUS_WIN_COUNT )
		{
			curLevel = string.Format(StringMgr.GetDesc(70000023),CurCount,StringMgr.GetName(70000175),NextNeedCount,StringMgr.GetName(70000175));
		}
		else
		{
    		curLevel = string.Format(StringMgr.GetDesc(70000023),CurCount,StringMgr.GetName(70000145),NextNeedCount,StringMgr.GetName(70000145));
		}
		
		// && binds tighter than ||, so this reads as (single-step emblem) or (level 3).
		if( emblem.m_Data.mCount[0] == 1 && emblem.m_Data.mCount[1] == 0 
		   || emblem.m_nLevel == 3 )
		{
			curLevel = "";
		}
		
		strDesc += descCount + "\n" + nextLevel + "   " + curLevel;
		
		return strDesc;
	}

	/// <summary>
	/// Like GetNextLevelRate but uses m_nPrevExp, the exp from before the last reward. For example,
	/// thresholds of 1000 and 1500 with a previous exp of 1200 give 200/500 = 0.4. It returns 0 at
	/// or below the current threshold.
	/// </summary>
	public static float GetCurLevelRate()
	{
		if( nLevel == 68 )
			return 1;
		
		int curExp = DataManager.GetExp_ByLevel(nLevel);
		
		if( m_nPrevExp <= curExp ) return 0;
		
		float rate = (float)(m_nPrevExp-curExp) / (float)(DataManager.GetExp_ByLevel(nLevel+1)-curExp);
		
		return rate;
	}
	
	/// <summary>
	/// Rebuilds the equip slots and effect flags from the shop wish list without clearing that
	/// list; slots holding 0 stay empty.
	/// </summary>
	public static void  ApplyEquipItem()
	{
		Clear_EquipItem(false);
		
		for(int cnt = 0; cnt < 3; ++cnt)
		{
			int Code = G5_ItemShop.m_WishList.Get(cnt);
			
			if( Code != 0 )				
				Push_EquipItem(Code, cnt);
		}
	}
	
	/// <summary>
	/// Takes the wish-list totals from coin and cash, then uses up one free copy of each equipped
	/// code where a copy exists.
	/// </summary>
	public static void  Calculate_Coin_Cash_ByEquipItem()
	{
		m_nCoin -= G5_ItemShop.m_WishList.m_TotalCoin;
		m_nCash -= G5_ItemShop.m_WishList.m_TotalCash;
		
		for(int cnt = 0; cnt < 3; ++cnt)
		{
			int Code = G5_ItemShop.m_WishList.Get(cnt);
			
			if( Code != 0 )				
				Pop_FreeEquipItem(Code);
		}
	}
	
	/*		Function of ALARM CHANGEED		*/
	public static void ResetAllAlarm()
	{
		m_bChangedEmblem = false;
		m_bChangedJoy = false;
		m_bChangedDart = false;
		m_bChangedGift = false;
	}
	
	/// <summary>
	/// Returns 0 when no throw has been recorded. Otherwise it stores and returns the seconds from
	/// the throw time to the server time, capped at 3600.
	/// </summary>
	public static int DartDateDiff_Calc()
	{
		if( mDartThrowDate == 0 ) return 0;
		
		DateTime beforeDay = TpUtil.LongToDateTime_Seconds(mDartThrowDate);
		DateTime server = TpUtil.LongToDateTime_Seconds(mServerTime);
		
		TimeSpan time = server - beforeDay;
		
		mDartThrow_PassedTimeSec = (int)time.TotalSeconds;
		
		if( mDartThrow_PassedTimeSec > 3600 ) 
			mDartThrow_PassedTimeSec = 3600;
		
		return mDartThrow_PassedTimeSec;
	}
}
