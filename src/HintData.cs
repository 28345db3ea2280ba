using UnityEngine;

/// <summary>
/// One hinted move: drag the block at (Width, Height) toward Direction. G5_HintMgr adds the two
/// marker objects and the on-screen flag when it shows the hint.
/// </summary>
public class HintData
{
	public enum enum_NoneClearBoard_Type
	{
		Hint_Clear, Hint_None_Clear
	}

	public uint						Width;
	public uint						Height;
	public enum_G5_Move_Direction	Direction;
	public int						BoardType;				// board grade the move breaks
	public enum_NoneClearBoard_Type	NoneClearBoard_Type;	// whether the cell's own board is still to clear

	public GameObject				pEffectObj_first;
	public GameObject				pEffectObj_second;
	public bool						bEnable;

	/// <summary>
	/// Takes the move from _Data; the markers and the on-screen flag stay this entry's own.
	/// </summary>
	public void CopyBlock(HintData _Data)
	{
		Width				= _Data.Width;
		Height				= _Data.Height;
		Direction			= _Data.Direction;
		BoardType			= _Data.BoardType;
		NoneClearBoard_Type	= _Data.NoneClearBoard_Type;
	}
}
