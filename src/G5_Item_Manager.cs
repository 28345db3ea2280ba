/// <summary>
/// Seconds that each item sort adds to the nonstop timer when it is thrown at the end of a stage.
/// </summary>
public class G5_ItemSecondSet
{
	public int m_LightningSecond;
	public int m_IceSecond;
	public int m_FireSecond;
	public int m_TimerSecond;
	public int m_ThunderBoltSecond;
	public int m_BlizzardSecond;
	public int m_MeteoSecond;
	public int m_TimeMachineSecond;
	public int m_TimeUpItem1Second;
	public int m_TimeUpItem2Second;
	public int m_TimeUpItem3Second;
	public int m_TimeUpItem4Second;
}

/// <summary>
/// Item state of the game being played: which item kinds the owned emblems let lines make
/// (G5_EquipSkill_ByEmblemCode), how items fire, how many of each were made in this game, and the
/// seconds each item adds when thrown.
/// </summary>
public class G5_Item_Manager
{
	// 엠블럼으로 장착된 아이템 생성 능력
	public bool m_IsLightningEquip;			// a line of 4 makes a ThunderBolt
	public bool m_IsIceEquip;				// a row of 5 makes a Blizzard
	public bool m_IsFireEquip;				// a column of 5 makes a Meteo
	public bool m_IsTimerEquip;
	public bool m_IsThunderBoltEquip;		// two swapped ThunderBolts upgrade
	public bool m_IsBlizzardEquip;
	public bool m_IsMeteoEquip;
	public bool m_IsTimeMachineEquip;
	public bool m_IsComboBonus;

	// 아이템 폭발 규칙
	public bool m_IsItemExplosion				= true;		// items in a line fire, and match with their own kind
	// Off: a swapped item that makes a line fires only as part of the line.
	public bool m_IsUseItem_BySwap				= false;
	// Off: two swapped items that don't upgrade are refused unless they make a line. Firing them
	// would go through UseItem in CheckBoardSwap's trial too, which marks both items used.
	public bool m_IsUseItem_ByEachOtherSwap		= false;

	// 이번 게임에서 만든 아이템 수
	public int m_LightningCount;
	public int m_IceCount;
	public int m_FireCount;
	public int m_TimerCount;
	public int m_ThunderBoltCount;
	public int m_BlizzardCount;
	public int m_MeteoCount;
	public int m_TimeMachineCount;

	public G5_ItemSecondSet m_ItemSecSet = new G5_ItemSecondSet();

	public void CreateLightning()	{ ++m_LightningCount; }
	public void CreateIce()			{ ++m_IceCount; }
	public void CreateFire()		{ ++m_FireCount; }
	public void CreateTimer()		{ ++m_TimerCount; }
	public void CreateThunderBolt()	{ ++m_ThunderBoltCount; }
	public void CreateBlizzard()	{ ++m_BlizzardCount; }
	public void CreateMeteo()		{ ++m_MeteoCount; }
	public void CreateTimeMachine()	{ ++m_TimeMachineCount; }

	/// <summary>
	/// A new game starts with no item made.
	/// </summary>
	public void ResetCount()
	{
		m_LightningCount	= 0;
		m_IceCount			= 0;
		m_FireCount			= 0;
		m_TimerCount		= 0;
		m_ThunderBoltCount	= 0;
		m_BlizzardCount		= 0;
		m_MeteoCount		= 0;
		m_TimeMachineCount	= 0;
	}

	/// <summary>
	/// A new profile: no emblem skill and no count. The emblem skills come back through
	/// G5_EquipSkill_ByEmblemCode when a game starts.
	/// </summary>
	public void ResetData()
	{
		m_IsLightningEquip		= false;
		m_IsIceEquip			= false;
		m_IsFireEquip			= false;
		m_IsTimerEquip			= false;
		m_IsThunderBoltEquip	= false;
		m_IsBlizzardEquip		= false;
		m_IsMeteoEquip			= false;
		m_IsTimeMachineEquip	= false;
		m_IsComboBonus			= false;
		ResetCount();
	}

	/// <summary>
	/// Takes each item sort's seconds from its TimeCount in the item table. Returns false when a
	/// sort has no row there; its seconds are then 0.
	/// </summary>
	public bool GetItemSecondValueScript()
	{
		bool bRet = true;
		m_ItemSecSet.m_LightningSecond		= GetItemSecond(enum_G5_Block.eG5_Block_Lightning, ref bRet);
		m_ItemSecSet.m_IceSecond			= GetItemSecond(enum_G5_Block.eG5_Block_Ice, ref bRet);
		m_ItemSecSet.m_FireSecond			= GetItemSecond(enum_G5_Block.eG5_Block_Fire, ref bRet);
		m_ItemSecSet.m_TimerSecond			= GetItemSecond(enum_G5_Block.eG5_Block_Timer, ref bRet);
		m_ItemSecSet.m_ThunderBoltSecond	= GetItemSecond(enum_G5_Block.eG5_Block_ThunderBolt, ref bRet);
		m_ItemSecSet.m_BlizzardSecond		= GetItemSecond(enum_G5_Block.eG5_Block_Blizzard, ref bRet);
		m_ItemSecSet.m_MeteoSecond			= GetItemSecond(enum_G5_Block.eG5_Block_Meteo, ref bRet);
		m_ItemSecSet.m_TimeMachineSecond	= GetItemSecond(enum_G5_Block.eG5_Block_TimeMachine, ref bRet);
		m_ItemSecSet.m_TimeUpItem1Second	= GetItemSecond(enum_G5_Block.eG5_Block_TimeUp1, ref bRet);
		m_ItemSecSet.m_TimeUpItem2Second	= GetItemSecond(enum_G5_Block.eG5_Block_TimeUp2, ref bRet);
		m_ItemSecSet.m_TimeUpItem3Second	= GetItemSecond(enum_G5_Block.eG5_Block_TimeUp3, ref bRet);
		m_ItemSecSet.m_TimeUpItem4Second	= GetItemSecond(enum_G5_Block.eG5_Block_TimeUp4, ref bRet);
		return bRet;
	}

	int GetItemSecond(enum_G5_Block _Sort, ref bool _bFound)
	{
		GameItemData data = DataManager.GetGameItemData_ByItemSort(_Sort);
		if (data.ItemSort != _Sort)
		{
			_bFound = false;
		}
		return (int)data.TimeCount;
	}
}
