/*
 * Holds the state of one board cell: install state, board kind, layer, block, and flags for
 * explosion, ice explosion, emptiness and item use. A cell can be marked exploded, then Empty
 * clears its block and explosion flags and marks it empty. Regen then places a new block and makes
 * the cell installable again. IsSwap reports whether the cell can take part in a swap.
 */
using UnityEngine;

public class G5_Board
{
    public enum_G5_Install m_eInstall;
    public enum_G5_Board m_eBoard;
    public enum_G5_Layer m_eLayer;
    public enum_G5_Block m_eBlock;
    public bool m_bExplosion;
    public bool m_bEmpty;
    public	bool	m_bIceExplosion;
    public bool m_bItemUsable;

    public G5_Board()
    {
        Init();
    }

    /// <summary>
    /// Init and Clear set the same defaults: every flag is false except m_bItemUsable, which starts
    /// true.
    /// </summary>
    public void Init()
    {
        m_eInstall = enum_G5_Install.eG5_Install_None;
        m_eBlock = enum_G5_Block.eG5_Block_None;
        m_eBoard = enum_G5_Board.eG5_Board_None;
        m_eLayer = enum_G5_Layer.eG5_Layer_None;
        m_bExplosion = false;
        m_bEmpty = false;
		m_bIceExplosion = false;
        m_bItemUsable = true;
    }

    /// <summary>
    /// Sets every field except m_bItemUsable, which keeps its current value.
    /// </summary>
    public void Set(enum_G5_Install _eInstall, enum_G5_Board _eBoard, enum_G5_Layer _eLayer, enum_G5_Block _eBlock, bool _eExplosion, bool _eIceExplosion, bool _eEmpty)
    {
        m_eInstall = _eInstall;
        m_eBoard = _eBoard;
        m_eLayer = _eLayer;
        m_eBlock = _eBlock;
        m_bExplosion = _eExplosion;
		m_bIceExplosion = _eIceExplosion;
        m_bEmpty = _eEmpty;
		m_bIceExplosion = _eIceExplosion;
    }

    public void Set(G5_Board BoardtData)
    {
        m_eBlock = BoardtData.m_eBlock;
        m_eInstall = BoardtData.m_eInstall;
        m_eLayer = BoardtData.m_eLayer;
        m_bExplosion = BoardtData.m_bExplosion;
        m_bEmpty = BoardtData.m_bEmpty;
		m_bIceExplosion = BoardtData.m_bIceExplosion;
    }

    public void Clear()
    {
        m_eInstall = enum_G5_Install.eG5_Install_None;
        m_eBoard = enum_G5_Board.eG5_Board_None;
        m_eLayer = enum_G5_Layer.eG5_Layer_None;
        m_eBlock = enum_G5_Block.eG5_Block_None;
        m_bExplosion = false;
        m_bEmpty = false;
		m_bIceExplosion = false;
        m_bItemUsable = true;
    }

    public void Explosion()
    {
        m_bExplosion = true;
    }
	
	public void	IceExplosion()
	{
		m_bIceExplosion = true;
	}

    /// <summary>
    /// Resets both explosion flags but leaves m_bEmpty and the block as they are.
    /// </summary>
    public void ClearExplosion()
    {
        m_bExplosion = false;
		m_bIceExplosion = false;
    }

    public void ClearEmpty()
    {
        m_bEmpty = false;
    }

    /// <summary>
    /// Keeps install, board and layer, so a later Regen only needs to supply a block.
    /// </summary>
    public void Empty()
    {
        m_bExplosion = false;
		m_bIceExplosion = false;
        m_bEmpty = true;
        m_eBlock = enum_G5_Block.eG5_Block_None;
        m_bItemUsable = true;
    }

    /// <summary>
    /// Does not reset m_bEmpty; ClearEmpty does that separately.
    /// </summary>
    public void Regen(enum_G5_Block _eBlock)
    {
        m_eBlock = _eBlock;
        m_eInstall = enum_G5_Install.eG5_Install_Possible;
        m_bItemUsable = true;
    }

    /// <summary>
    /// True only when install is Possible and the board kind is neither None nor Enum_End. For
    /// example, a Possible cell with board None returns false.
    /// </summary>
    public bool IsSwap()
    {
        if ( m_eInstall == enum_G5_Install.eG5_Install_Possible && m_eBoard != enum_G5_Board.eG5_Board_None && m_eBoard != enum_G5_Board.eG5_Board_Enum_End )
        {
            return true;
        }
        return false;
    }
}
