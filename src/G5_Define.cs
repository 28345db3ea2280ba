/*
 * Holds plain data types for a grid board game: a move record, a board cell with its block kind, a
 * bounds check and row-flip helper sized by the global board counts, and name constants for
 * spawned objects. G5_BoardMove is filled either from raw values or by copying another move.
 */
using UnityEngine;

public class G5_BoardMove 
{
	
	/// <summary>
	/// Init clears this flag and the raw Set raises it, while the copy overload takes it from the
	/// source move.
	/// </summary>
	public bool m_bIs;
	public byte m_bPosHeight;
	public byte m_bPosWidth;
	public enum_G5_Move_Direction m_eDirection;

	public int m_bComboBonusData;

	//블럭 타입
	public int m_BlockData;

	
	public G5_BoardMove()
	{
		Init();
	}
	public void Init()
	{
		m_bIs = false;
		m_bPosHeight = 0;
		m_bPosWidth = 0;
		m_eDirection = enum_G5_Move_Direction.eG5_Move_Direction_Enum_End;

		m_bComboBonusData = 0;
	}
	
	/// <summary>
	/// The byte block value is widened into the int field, and the combo value restarts at zero
	/// here, unlike the copy overload.
	/// </summary>
	public void Set(byte _bPosHeight, byte _bPosWidth, enum_G5_Move_Direction _eDirection, byte BlockData)
	{
		m_bIs = true;
		m_bPosHeight = _bPosHeight;
		m_bPosWidth = _bPosWidth;
		m_eDirection = _eDirection;
		
		m_bComboBonusData = 0;

		m_BlockData = BlockData;
	}

	public void Set(G5_BoardMove _BoardMove)
	{
		m_bIs = _BoardMove.m_bIs;
		m_bPosHeight = _BoardMove.m_bPosHeight;
		m_bPosWidth = _BoardMove.m_bPosWidth;
		m_eDirection = _BoardMove.m_eDirection;
		
		m_bComboBonusData = _BoardMove.m_bComboBonusData;

		m_BlockData = _BoardMove.m_BlockData;
	}
}

public class G5_BoardPosition 
{
	public byte m_bPosHeight;
	public byte m_bPosWidth;

	public enum_G5_Block m_eBlock;
	
	public G5_BoardPosition()
	{
		Init();
	}
	public void Init()
	{
		m_bPosHeight = 0;
		m_bPosWidth = 0;
		
		m_eBlock = enum_G5_Block.eG5_Block_None;
	}
	public void SetPos(byte _bPosHeight, byte _bPosWidth)
	{
		m_bPosHeight = _bPosHeight;
		m_bPosWidth = _bPosWidth;
	}
}

public class G5_Define 
{
	public G5_Define()
	{
	}
	/// <summary>
	/// With a height count of 8, rows 0 to 7 pass, while -1 or 8 fail.
	/// </summary>
	public static bool G5_BOARD_POS(int Height, int Width)
	{
		if (Height >= 0 && Height < G5_Global.m_TotalCountHeight && Width >= 0 && Width < G5_Global.m_TotalCountWidth)
		{
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Mirrors a row index: with 8 rows, 0 becomes 7 and 7 becomes 0.
	/// </summary>
	public byte HeightToPos(byte _Height)
	{
		return (byte)(G5_Global.m_TotalCountHeight-1 - _Height);
	}
	
}

public class BlockString
{
	/// <summary>
	/// Unity names instantiated copies by appending "(Clone)" to the prefab name, so these match
	/// GameObject names.
	/// </summary>
	public const string Block1 = "Block1(Clone)";
	public const string Block2 = "Block2(Clone)";
	public const string Block3 = "Block3(Clone)";
	public const string Block4 = "Block4(Clone)";
	public const string Block5 = "Block5(Clone)";
	public const string Block6 = "Block6(Clone)";

	public const string Lightning_Item = "Lightning_Item(Clone)";
	public const string Fire_Item = "Fire_Item(Clone)";
	public const string Ice_Item = "Ice_Item(Clone)";

	public const string ThunderBolt_Item = "ThunderBolt_Item(Clone)";
	public const string Meteo_Item = "Meteo_Item(Clone)";
	public const string Blizzard_Item = "Blizzard_Item(Clone)";
}
