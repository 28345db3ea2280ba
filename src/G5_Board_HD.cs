/*
 * Describes one board tile's move: its GameObject, board sort, start and end positions, grid index
 * and an immediate-action flag. Constructors route through SetValues, and the finalizer drops all
 * references.
 */
using UnityEngine;

public class G5_Board_HD
{
    public GameObject m_pBoard              = null;
    public enum_G5_Board m_SortOfBoard      = enum_G5_Board.BOARD_EMPTY;
	public bool m_ImmediatelyAction         = false;
    public G5_IPos m_Start                  = new G5_IPos();
    public G5_IPos m_End                    = new G5_IPos();
    public POINT m_Index                    = new POINT();
	
	/// <summary>
	/// Builds separate start and end positions plus a new POINT for the same cell, so a later
	/// change to one does not move the others.
	/// </summary>
	public G5_Board_HD(POINT _OnePoint, enum_G5_Board _eBoard, bool _ImmediatelyAction)
    {
		G5_IPos onePos = new G5_IPos();
        onePos.SetIndex(_OnePoint);
		
		G5_IPos Pos = new G5_IPos();
        Pos.SetIndex(_OnePoint);
		
		POINT index = new POINT(_OnePoint);
		
		SetValues(onePos, Pos, index, _eBoard, _ImmediatelyAction);
	}
	
	/// <summary>
	/// Keeps the passed objects themselves, so the caller and this entry share them.
	/// </summary>
	public G5_Board_HD(G5_IPos _Start, G5_IPos _End, POINT _Index, enum_G5_Board _eBoard, bool _ImmediatelyAction)
    {
		SetValues(_Start, _End, _Index, _eBoard, _ImmediatelyAction);
	}

	public G5_Board_HD(GameObject _pBoard, G5_IPos _Start, G5_IPos _End, POINT _Index, enum_G5_Board _eBoard, bool _ImmediatelyAction)
    {
		m_pBoard = _pBoard;

        SetValues(_Start, _End, _Index, _eBoard, _ImmediatelyAction);
	}

	~G5_Board_HD()
    {
        m_pBoard = null;
        m_Start  = null;
        m_End    = null;
        m_Index  = null;
	}

    private void SetValues(G5_IPos _Start, G5_IPos _End, POINT _Index, enum_G5_Board _eBoard, bool _ImmediatelyAction)
    {
        m_Start             = _Start;
        m_End               = _End;
        m_SortOfBoard       = _eBoard;
        m_Index             = _Index;
        m_ImmediatelyAction = _ImmediatelyAction;
    }
}
