using System.Collections.Generic;

/// <summary>
/// A block that the hint search wants changed so that its hinted move lines up: (m_nX, m_nY) is
/// the cell, m_eBlock the new block, or eG5_Block_None for an unused entry.
/// </summary>
public class CChangeBlockData
{
	public enum_G5_Block	m_eBlock = enum_G5_Block.eG5_Block_None;
	public int				m_nX;
	public int				m_nY;
}

/// <summary>
/// The hint search state that G5_Lib fills and asks. G5_Lib adds hints in rising board grade, so
/// the last one in TotalHintList is the best; the current hints are those of that best grade.
/// G5_HintMgr only shows what is found here.
/// </summary>
public class HintMgr
{
	public bool					IsExistItem;		// a hint was found since Init
	public List<HintData>		TotalHintList	= new List<HintData>();
	public int					TotalHintCount;
	public int					CurrentHintCount;
	// Up to three neighbours changed by the automatic block change; Command_ChangeBlock reads three.
	public CChangeBlockData[]	ChangeBlockList	= new CChangeBlockData[3];

	List<HintData>				m_CurrentHints	= new List<HintData>();

	public HintMgr()
	{
		for (int i = 0; i < ChangeBlockList.Length; ++i)
		{
			ChangeBlockList[i] = new CChangeBlockData();
		}
		Init();
	}

	/// <summary>
	/// Starts a new search: counts, current hints and block changes are cleared. TotalHintList is
	/// cleared by G5_Lib.
	/// </summary>
	public void Init()
	{
		TotalHintCount		= 0;
		CurrentHintCount	= 0;
		m_CurrentHints.Clear();
		ClearChangeBlock();
	}

	public void SetTotalHints()
	{
		TotalHintCount = TotalHintList.Count;

		m_CurrentHints.Clear();
		HintData best = GetHint();
		foreach (HintData hint in TotalHintList)
		{
			if (hint.BoardType == best.BoardType)
			{
				m_CurrentHints.Add(hint);
			}
		}
		CurrentHintCount = m_CurrentHints.Count;
	}

	public bool IsNoMove()
	{
		return !IsExistItem;
	}

	/// <summary>
	/// The best hint, or null when there is none.
	/// </summary>
	public HintData GetHint()
	{
		if (TotalHintList.Count == 0)
		{
			return null;
		}
		return TotalHintList[TotalHintList.Count - 1];
	}

	public List<HintData> GetCurrentHints()
	{
		return m_CurrentHints;
	}

	public bool IsChangeBlock()
	{
		foreach (CChangeBlockData data in ChangeBlockList)
		{
			if (data.m_eBlock != enum_G5_Block.eG5_Block_None)
			{
				return true;
			}
		}
		return false;
	}

	public void ClearChangeBlock()
	{
		foreach (CChangeBlockData data in ChangeBlockList)
		{
			data.m_eBlock	= enum_G5_Block.eG5_Block_None;
			data.m_nX		= 0;
			data.m_nY		= 0;
		}
	}

	/// <summary>
	/// Entry _Count becomes block _Block at row _y, column _x. Entries past the list are dropped.
	/// </summary>
	public void SetChangeBlock(enum_G5_Block _Block, int _Count, int _y, int _x)
	{
		if (_Count < 0 || _Count >= ChangeBlockList.Length)
		{
			return;
		}
		ChangeBlockList[_Count].m_eBlock	= _Block;
		ChangeBlockList[_Count].m_nX		= _x;
		ChangeBlockList[_Count].m_nY		= _y;
	}
}
