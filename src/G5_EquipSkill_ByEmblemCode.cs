/*
 * Turns the emblems the player owns into equip flags on the G5_Item_Manager singleton, using the
 * emblem codes held in the public fields.
 */
using UnityEngine;

public class G5_EquipSkill_ByEmblemCode : MonoBehaviour {

	/// <summary>
	/// Stays at 0 unless set elsewhere, so the timer check asks for emblem code 0.
	/// </summary>
	public int m_Timer;
	public int m_Lighting = 4;
	public int m_Ice = 6;
	public int m_Fire = 7;
	/// <summary>
	/// With the default values, four skills share code 15, so owning that one emblem sets all four
	/// flags.
	/// </summary>
	public int m_ThunderBolt = 15;
	public int m_Blizzard = 15;
	public int m_Meteo = 15;
	public int m_TimeMachine = 15;

	public int m_Combo = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	public void __GetAllOfItem()
	{
	}

	/// <summary>
	/// Inspect_s the creation equip item by my emblem.
	/// </summary>
	public void Inspect_CreationEquipItemByMyEmblem()
	{
		G5_Item_Manager	tGIM = ST<G5_Item_Manager>.inst();		// singleton

		// Flags are only ever set to true here, so a flag raised by an earlier call stays raised.
		if( GlobalMyInfo.isHaveEmblem(m_Lighting)  )
		{
			tGIM.m_IsLightningEquip = true;
		}
		if( GlobalMyInfo.isHaveEmblem(m_Ice)  )
		{
			tGIM.m_IsIceEquip = true;
		}
		if( GlobalMyInfo.isHaveEmblem(m_Fire)  )
		{
			tGIM.m_IsFireEquip = true;
		}
		if( GlobalMyInfo.isHaveEmblem(m_Timer)  )
		{
			tGIM.m_IsTimerEquip = true;
		}

		if( GlobalMyInfo.isHaveEmblem(m_ThunderBolt)  )
		{
			tGIM.m_IsThunderBoltEquip = true;
		}
		if( GlobalMyInfo.isHaveEmblem(m_Blizzard)  )
		{
			tGIM.m_IsBlizzardEquip = true;
		}
		if( GlobalMyInfo.isHaveEmblem(m_Meteo)  )
		{
			tGIM.m_IsMeteoEquip = true;
		}
		
		if( GlobalMyInfo.isHaveEmblem(m_TimeMachine)  )
		{
			tGIM.m_IsTimeMachineEquip = true;
		}

		if( GlobalMyInfo.isHaveEmblem(m_Combo)  )
		{
			tGIM.m_IsComboBonus = true;
		}
	}
}
