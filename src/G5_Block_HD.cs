/*
 * Describes one block's move for a command: its GameObject, sort, start and end positions, grid
 * index and whether it acts immediately. Every constructor stores its values through SetValues,
 * and the finalizer drops all references.
 */
using UnityEngine;

public class G5_Block_HD  
{
	public GameObject m_pBlock                      = null;
    public enum_G5_Block m_SortOfBlock;
	public bool        m_ImmediatelyAction          = false;
    public G5_IPos     m_Start                      = new G5_IPos();
    public G5_IPos     m_End                        = new G5_IPos();
    public POINT       m_Index                      = new POINT();

	
	/// <summary>
	/// Start, end and index are three separate objects for the same cell, so moving one position
	/// leaves the others unchanged.
	/// </summary>
	public G5_Block_HD(POINT _OnePoint, enum_G5_Block _Sort, bool _ImmediatelyAction)
    {
		G5_IPos onePos = new G5_IPos();
        onePos.SetIndex(_OnePoint);
		
		G5_IPos Pos = new G5_IPos();
        Pos.SetIndex(_OnePoint);
		
		POINT index = new POINT(_OnePoint);
		
		SetValues(onePos, Pos, index, _Sort, _ImmediatelyAction);
	}
	
	/// <summary>
	/// Stores the given objects as they are, so the caller and this entry share them.
	/// </summary>
	public G5_Block_HD(G5_IPos _Start, G5_IPos _End, POINT _Index, enum_G5_Block _Sort, bool _ImmediatelyAction)
    {
		SetValues(_Start, _End, _Index, _Sort, _ImmediatelyAction);
	}

	public G5_Block_HD(GameObject _pBlock, G5_IPos _Start, G5_IPos _End, POINT _Index, enum_G5_Block _Sort, bool _ImmediatelyAction)
    {
       m_pBlock = _pBlock;

       SetValues(_Start, _End, _Index, _Sort, _ImmediatelyAction);
	}

	~G5_Block_HD()
    {
       m_pBlock = null;
       m_Start  = null;
       m_End    = null;
       m_Index  = null;
	}

    private void SetValues(G5_IPos _Start, G5_IPos _End, POINT _Index, enum_G5_Block _Sort, bool _ImmediatelyAction)
    {
        m_Start             = _Start;
        m_End               = _End;
        m_Index             = _Index;
        m_SortOfBlock       = _Sort;
        m_ImmediatelyAction = _ImmediatelyAction;
    }   
}
