/*
 * Holds nine integer tuning values for twins blocks, bonus crashes, hint and mix counts, a no-move
 * delay and a continue cost. Each value sits in a private field behind a same-named public
 * property. The fields start at zero, so every value reads as zero until some caller assigns it.
 */
using UnityEngine;

public class BalanceData
{
	private int no1_TwinsBlock_Probability;
	private int no2_TwinsBlock_Probability;

	private int bonusCrash_ComboCount;
	private int no1_BonusCrash_Probability;
	private int no2_BonusCrash_Probability;

	private int hint_Count;
	private int mix_Count;

	private int noMove_DelayTime;

	private int	continue_Cash;

	/// <summary>
	/// Zero stands for "not yet set"; the constructor assigns nothing else.
	/// </summary>
	public BalanceData()
	{
		no1_TwinsBlock_Probability	= 0;
		no2_TwinsBlock_Probability	= 0;

		bonusCrash_ComboCount		= 0;
		no1_BonusCrash_Probability	= 0;
		no2_BonusCrash_Probability	= 0;

		hint_Count					= 0;
		mix_Count					= 0;

		noMove_DelayTime			= 0;

		continue_Cash				= 0;
	}

	/// <summary>
	/// Each property is a bare get/set with no range check, so negative or out-of-range values are
	/// stored and returned unchanged.
	/// </summary>
	public int No1_TwinsBlock_Probability
	{
		get { return no1_TwinsBlock_Probability; }
		set { no1_TwinsBlock_Probability = value; }
	}

	public int No2_TwinsBlock_Probability
	{
		get { return no2_TwinsBlock_Probability; }
		set { no2_TwinsBlock_Probability = value; }
	}

	public int BonusCrash_ComboCount
	{
		get { return bonusCrash_ComboCount; }
		set { bonusCrash_ComboCount = value; }
	}

	public int No1_BonusCrash_Probability
	{
		get { return no1_BonusCrash_Probability; }
		set { no1_BonusCrash_Probability = value; }
	}

	public int No2_BonusCrash_Probability
	{
		get { return no2_BonusCrash_Probability; }
		set { no2_BonusCrash_Probability = value; }
	}

	public int Hint_Count
	{
		get { return hint_Count; }
		set { hint_Count = value; }
	}

	public int Mix_Count
	{
		get { return mix_Count; }
		set { mix_Count = value; }
	}

	public int NoMove_DelayTime
	{
		get { return noMove_DelayTime; }
		set { noMove_DelayTime = value; }
	}

	public int	Continue_Cash
	{
		get { return continue_Cash; }
		set { continue_Cash = value; }
	}
}
