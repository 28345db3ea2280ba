/*
 * Describes one layer object's move: its GameObject, start and end positions, grid index and an
 * immediate-action flag, with no sort field. Constructors route through SetValues, and the
 * finalizer drops all references.
 */
using UnityEngine;

public class G5_Layer_HD
{
    public GameObject m_pLayer          = null;
	public bool       m_ImmediatelyAction = false;
    public G5_IPos    m_Start             = new G5_IPos();
    public G5_IPos    m_End               = new G5_IPos();
    public POINT      m_Index             = new POINT();
	
	/// <summary>
	/// Start, end and index are separate objects for the same cell, so changing one leaves the
	/// others unchanged.
	/// </summary>
	public G5_Layer_HD(POINT _OnePoint, bool _ImmediatelyAction)
    {
		G5_IPos onePos = new G5_IPos();
        onePos.SetIndex(_OnePoint);
		
		G5_IPos Pos = new G5_IPos();
        Pos.SetIndex(_OnePoint);
		
		POINT index = new POINT(_OnePoint);
		
		SetValues(onePos, Pos, index, _ImmediatelyAction);
	}
	
	/// <summary>
	/// Stores the given objects themselves, shared with the caller.
	/// </summary>
	public G5_Layer_HD(G5_IPos _Start, G5_IPos _End, POINT _Index, bool _ImmediatelyAction)
    {
		SetValues(_Start, _End, _Index, _ImmediatelyAction);
	}

	public G5_Layer_HD(GameObject _pLayer, G5_IPos _Start, G5_IPos _End, POINT _Index, bool _ImmediatelyAction)
    {
		m_pLayer = _pLayer;

        SetValues(_Start, _End, _Index, _ImmediatelyAction);
	}

	~G5_Layer_HD()
    {
        m_pLayer   = null;
        m_Start    = null;
        m_End      = null;
        m_Index    = null;
	}

    private void SetValues(G5_IPos _Start, G5_IPos _End, POINT _Index, bool _ImmediatelyAction)
    {
        m_Start             = _Start;
        m_End               = _End;
        m_Index             = _Index;
        m_ImmediatelyAction = _ImmediatelyAction;
    }
}
