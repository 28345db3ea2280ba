/*
 * Declares the pot wrapper and the abstract base for seeds and characters. MyPot holds pot table
 * data loaded by Init and is null before that. IMyJoy carries mCode, mCharSlot and the hooks
 * MySeed and MyChar override; MyJoyBase declares the same shape.
 */
using UnityEngine;
using System;

public class MyPot
{
	public PotData mData;
	
	public MyPot()
	{
	}

    public void Init(int nPotCode)
    {
        mData = DataManager.GetPotData(nPotCode);
    }
}

public abstract class MyJoyBase
{
	public enum Type
	{
		Seed			= 0,
		Char			= 1,
		None			= 2,
	}

	public int				mCode;				// Code
	public int				mCharSlot;			// -1 일 경우 Seed, 0, 1, 2 캐릭터.

	public abstract Type	GetJoyType();
	public abstract void	Update(DateTime dateCur, DateTime datePrev);

	/// <summary>
	/// Defaults to 0 unless a subclass overrides it.
	/// </summary>
	public virtual int	GetPotCode()
	{
		return 0;
	}
}

public abstract class IMyJoy
{
	public enum Type
	{
		Seed			= 0,
		Char			= 1,
		None			= 2,
	}

	public int				mCode;				// Code
	public int				mCharSlot;			// -1 일 경우 Seed, 0, 1, 2 캐릭터.

    public abstract Type GetJoyType();
	public abstract void	Update(DateTime dateCur, DateTime datePrev);
}
