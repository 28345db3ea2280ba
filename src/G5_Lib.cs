/*
 * Keeps the grid of a match-three board and applies its rules: swapping neighbouring cells,
 * finding runs of three or more equal blocks, recording and exploding them, lowering board grades,
 * dropping blocks down columns and choosing regenerated blocks. It also searches for hints and
 * block-change plans, and keeps a second grid for a dungeon mode whose stages scroll into one
 * another. m_Board is indexed [row, column], but several setters take the column first, so
 * argument order needs care. A normal turn goes through BoardSwap or CheckBoardSwap, then
 * BoardExplosion or an AllExplosionCheck variant filling m_BoardExplosion, then CheckBoard, a
 * BoardDrop variant building the regen list, and BoardRegen writing it back. Check-mode calls
 * write to m_CheckBoardExplosion instead of the real lists. Init or Init_DG must run first, and
 * SetCommandList before any call that can open a guide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class G5_Lib
{
	/// <summary>
	/// Grade of the best uncleared board met by the most recent IsHintCheck call; InsertHintData
	/// reads it, so it only means something right after a pattern check.
	/// </summary>
	enum_G5_Board m_eBoardGrade;     // 하단보드 등급
	/// <summary>
	/// Grade of the last accepted hint. InsertHintData rejects hints whose grade is not strictly
	/// above it. UpdateCaculationHint resets it to -1 so the first hint passes, and the inverse
	/// planners overwrite it with the planned cell's board grade.
	/// </summary>
	private int m_nLastBoardGrade;    //마지막 하단보드 등급
	/// <summary>
	/// Set by IsHintCheck when one of a pattern's two fixed cells is iced and has an uncleared
	/// board. Only UpdateIceBlockHint clears it, so once set it stays true for the rest of that
	/// search.
	/// </summary>
	bool m_bFindIceBlock;    //얼음블록이 보드에 있으면
	/// <summary>
	/// While true, IsHintCheck fails any pattern that has not set the flag above. GetIceBlockHint
	/// and UpdateIceBlockHint turn it off when the ice search ends.
	/// </summary>
	bool m_bFindIceBlockMode; //얼음블록이 보드에 있으니 그 블록을 힌트에 보여야된다. 찾기모드

	/// <summary>
	/// One flag per block value (19 entries) marking which kinds occur around a cell during
	/// inverse-hint planning; block values index it directly.
	/// </summary>
	bool[] m_DiffBlock;

	/// <summary>
	/// Row and column counts copied from the map tool in Init or Init_DG. Every grid and the
	/// one-slot-per-cell scratch buffer are sized from them.
	/// </summary>
	public int m_MapHeight;
	public int m_MapWidth;
	/// <summary>
	/// Map tool holding the loaded cell data, patterns and kind counts; fetched again in Init and
	/// Init_DG.
	/// </summary>
	G5Map_Tool m_G5Map;
	/// <summary>
	/// Live grid indexed [row, column], with row 0 at the top, since an Up swap lowers the row.
	/// Cells are created once and then updated in place through Set, so a reference from GetBoard
	/// keeps pointing at the live cell.
	/// </summary>
	public G5_Board[,]     m_Board;
	/// <summary>
	/// Layout of the next dungeon stage, allocated only by Init_DG. At a stage change the present
	/// grid copies columns to it and from it.
	/// </summary>
	public G5_Board[,]     m_NextBoard_DG;
	/// <summary>
	/// Target layout for BlocksMix, built from a random map pattern. Its cells are allocated but
	/// not Init'd.
	/// </summary>
	public G5_Board[,]     m_MixBoard;
	/// <summary>
	/// Scratch positions with one slot per cell. A run's cells are written here before being handed
	/// to AllCheckWidthExplosion or AllCheckHeightExplosion, and a run never exceeds one row or
	/// column.
	/// </summary>
	POINT[] m_ExplosionCount;
	/// <summary>
	/// Fixed 100-slot scratch for the single-cell walks. Several methods share it, so its contents
	/// hold only until the next such call.
	/// </summary>
	POINT[] m_ExplosionCount2;
	/// <summary>
	/// Record of the last swap: the start cell with its pre-swap block and the target cell with its
	/// pre-swap block. BoardExplosion and BoardRollBack replay from it, and calling Init on both
	/// marks the swap as consumed.
	/// </summary>
	G5_BoardMove m_BoardSwap, m_BoardSwapTarget;
	/// <summary>
	/// Real results of a turn: explosion, ice, item, combo-bonus, make-item and regen lists.
	/// </summary>
	G5_BoardExplosion m_BoardExplosion;
	/// <summary>
	/// Results of check-mode runs, so probing a move leaves the real lists of the last turn
	/// untouched.
	/// </summary>
	G5_BoardExplosion m_CheckBoardExplosion;
	/// <summary>
	/// Number of cells with a board, counted by InitCount. MakeRegenBlock divides it by the number
	/// of kinds to get a per-kind quota.
	/// </summary>
	int         m_TotalBoardCount;
	/// <summary>
	/// Successful swaps in a row, each within 3 seconds of the previous one. UpdateComboCount keeps
	/// it, and DoComboBonus resets it after a bonus crash.
	/// </summary>
	public int m_CurrentComboCount;
	/// <summary>
	/// Combo count that triggers a bonus crash, read from balance data. It must be nonzero, because
	/// SetComboCount takes the combo modulo it.
	/// </summary>
	int         m_BonusCrash_ComboCount;
	/// <summary>
	/// Set by SetComboCount when the combo reaches a multiple of m_BonusCrash_ComboCount.
	/// </summary>
	public bool m_bComboExplosionCheck;
	float       m_ComboDelayTime;
	/// <summary>
	/// Starts at -5, so the first UpdateComboCount sees a gap of at least 5 seconds and resets the
	/// combo instead of counting it.
	/// </summary>
	float       m_ComboTimeOld = -5.0f;
	float       m_ComboTimeNow;
	/// <summary>
	/// Equipment and item-explosion switches that decide how runs are recorded and which special
	/// items they make.
	/// </summary>
	G5_Item_Manager m_ItemManager;
	/// <summary>
	/// Collects hints and planned block changes; Init and Init_DG create a new one.
	/// </summary>
	HintMgr         m_HintMgr;
	/// <summary>
	/// Number of ordinary block kinds (values 0 up to this count minus one) used by regeneration
	/// and mixing. The map block type sets it.
	/// </summary>
	int         m_BlockSortCount;
	/// <summary>
	/// Pattern index from 0 to 6, since Random.Range with int bounds excludes the upper bound.
	/// </summary>
	public int  m_MapPattern;
	public int  m_MapBlockType;
	/// <summary>
	/// Bounds for the hint search. They equal the map size, except in Nonstop mode, where
	/// UpdateCaculationHint limits them to 8 by 8.
	/// </summary>
	public int m_nMapHintHeight;
	public int m_nMapHintWidth;
	/// <summary>
	/// Block values that the drop methods hand out before random ones while debugging is on. The
	/// queue is emptied after each drop.
	/// </summary>
	public Queue<int>   m_Debug_RegenQ;
	/// <summary>
	/// Dungeon progress computed by CalculationClearMeter_DG and capped at 9999.
	/// </summary>
	public int m_ClearMeter_DG;
	public int m_PresentStage_DG;
	/// <summary>
	/// Enables the dungeon item roll in MakeRegenBlock and selects InitMixBoard_DG in BlocksMix.
	/// </summary>
	bool       m_IsDungeonMode;

	/// <summary>
	/// Pairs a block kind with the number of cells holding it, so MakeRegenBlock can sort kinds by
	/// frequency.
	/// </summary>
	private struct CountBox
	{
		public int     Count;
		public int     Block; 
	}
	
	/// <summary>
	/// Only the difference flags are allocated here. Every grid is created later by Init or
	/// Init_DG.
	/// </summary>
	public G5_Lib()
	{
		m_DiffBlock = new bool[19];
	}
	~G5_Lib()
	{
		
	}
	
	
	/// <summary>
	/// Builds a fresh board for a normal stage. The dimensions must be read before the arrays are
	/// allocated. SetMapBlockType must run before SetBoardDataByMap, because the starting blocks
	/// depend on m_MapBlockType and m_MapPattern. The item manager is fetched before its counts are
	/// reset.
	/// </summary>
	public void Init()
	{
		m_G5Map = ST<G5Map_Tool>.inst();
		m_MapHeight = m_G5Map.m_MapHeight;
		m_MapWidth  = m_G5Map.m_MapWidth;
		m_nMapHintHeight = m_MapHeight;
		m_nMapHintWidth  = m_MapWidth;

		m_Board = new G5_Board[m_MapHeight, m_MapWidth];
		m_MixBoard = new G5_Board[m_MapHeight, m_MapWidth];
		m_ExplosionCount = new POINT[m_MapHeight*m_MapWidth];
		for (int i = 0; i < m_MapHeight*m_MapWidth; i++)
		{
			m_ExplosionCount[i] = new POINT();
		}

		m_ExplosionCount2 = new POINT[100];
		for(int i = 0; i < 100; i++)
		{
			m_ExplosionCount2[i] = new POINT();
		}

		m_BoardSwap       = new G5_BoardMove();
		m_BoardSwapTarget = new G5_BoardMove();
		m_BoardExplosion  = new G5_BoardExplosion();
		m_CheckBoardExplosion = new G5_BoardExplosion();

		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				m_Board[i,j] = new G5_Board();
				m_MixBoard[i,j] = new G5_Board();
				// Only live cells are Init'd. Mix cells are written later through SetMixBoard.
				m_Board[i,j].Init();
			}
		}

		m_ItemManager = ST<G5_Item_Manager>.inst();
		m_HintMgr = new HintMgr();
		m_Debug_RegenQ = new Queue<int>();
		m_MapPattern  = Random.Range( 0, 7 );
		SetMapBlockType();
		ST<G5_Score_Manager> . inst().Init();
		m_ItemManager.ResetCount();
		m_BoardExplosion.ProbabilityInit();
		m_BonusCrash_ComboCount = DataManager.GetBalanceData().BonusCrash_ComboCount;
		
		m_IsDungeonMode = false;
		
		// Runs last, because it reads the map tool, the pattern, the block type and the newly
		// allocated cells.
		SetBoardDataByMap();
	}
	
	/// <summary>
	/// Copies the loaded map into m_Board. NONE_INSTALL cells keep their Init state.
	/// Install-impossible cells get their board and layer but no block, and install-possible cells
	/// also get a block from the current pattern. Map bytes are cast straight to the game enums, so
	/// their numeric values must match.
	/// </summary>
	void SetBoardDataByMap()
	{
		for(int i = 0; i < m_MapHeight; ++i)
		{
			for(int j = 0; j < m_MapWidth; ++j)
			{
				if(m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data == G5_FIRST_CREATE_BLOCK_DATA.NONE_INSTALL)
				{
					continue;
				}
				G5_Board pBoard = new G5_Board();
				switch(m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data)
				{
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_IMPOSSIBLE:
					pBoard.Set(
								(enum_G5_Install)m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)m_G5Map.m_Block_Data[i,j].m_g5_block_board_data,
								(enum_G5_Layer)m_G5Map.m_Block_Data[i,j].m_g5_block_attribute_data,
								enum_G5_Block.eG5_Block_None,
								false,
								false,
								false);
					break;
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_POSSIBLE:
					pBoard.Set(
								(enum_G5_Install)m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)m_G5Map.m_Block_Data[i,j].m_g5_block_board_data,
								(enum_G5_Layer)m_G5Map.m_Block_Data[i,j].m_g5_block_attribute_data,
								(enum_G5_Block)m_G5Map.GetPattern(m_MapBlockType, m_MapPattern, i,j),
								false,
								false,
								false);
					break;
				// Any other install value still reaches SetBoard with a default-constructed board.
				default:
					break;
				}
				
				// SetBoard takes the column first, then the row.
				SetBoard(j, i, ref pBoard);
			}
		}
	}

	/// <summary>
	/// Copies another board's fields into the live cell at row _Height and column _Width, keeping
	/// the cell object. Positions rejected by G5_BOARD_POS and a null source are ignored. The
	/// ice-explosion flag is always cleared, while the explosion flag is copied from the source.
	/// </summary>
	public void SetBoard(int _Width, int _Height, ref G5_Board _pBoard)
	{
		if (!G5_Define.G5_BOARD_POS(_Height, _Width))
		{
			return;
		}

		if (null == _pBoard)
		{
			return;
		}

		m_Board[_Height, _Width].Set(_pBoard.m_eInstall, 
									 _pBoard.m_eBoard, 
									 _pBoard.m_eLayer, 
									 _pBoard.m_eBlock,
									 false,	//m_bExplosion
									 false, //m_bIceExplosion,
									 _pBoard.m_bEmpty);
		m_Board[_Height, _Width].m_bExplosion = _pBoard.m_bExplosion;
	}

	/// <summary>
	/// Same copy into m_MixBoard, except the target is never marked empty.
	/// </summary>
	public void SetMixBoard(int _Width, int _Height, ref G5_Board _pBoard)
	{
		if (!G5_Define.G5_BOARD_POS(_Height, _Width))
		{
			return;
		}

		if (null == _pBoard)
		{
			return;
		}
		
		m_MixBoard[_Height, _Width].Set(_pBoard.m_eInstall, 
									 _pBoard.m_eBoard, 
									 _pBoard.m_eLayer, 
									 _pBoard.m_eBlock,
									 false,	//m_bExplosion
									 false, //m_bIceExplosion,
									 false);//m_bEmpty
		m_MixBoard[_Height, _Width].m_eBoard = _pBoard.m_eBoard;
		m_MixBoard[_Height, _Width].m_bExplosion = _pBoard.m_bExplosion;
	}

	/// <summary>
	/// Resets one live cell to its Init state. Byte parameters cannot be negative, so only the
	/// upper bounds matter.
	/// </summary>
	public void ClearBoard(byte _Width, byte _Height)
	{
		if (!G5_Define.G5_BOARD_POS(_Height, _Width))
		{
			return;
		}

		m_Board[_Height, _Width].Init();
	}

	/// <summary>
	/// Returns the live cell itself, or null outside the board. Changing the returned object
	/// changes the grid.
	/// </summary>
	public G5_Board GetBoard(int _bPosWidth, int _bPosHeight)
	{
		if (!G5_Define.G5_BOARD_POS(_bPosHeight, _bPosWidth))
		{
			return null;
		}

		return m_Board[_bPosHeight,_bPosWidth];
	}
	
	public int CountOfBlock(enum_G5_Block block)
	{
		int iCount = 0;
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if (m_Board[i, j].m_eBlock == block)
				{
					iCount++;
				}
			}
		}
		
		return iCount;
	}
	
	/// <summary>
	/// Counts how many values from eG5_Block_Normal up to but excluding eG5_Block_Max appear at
	/// least once. The grid is rescanned once per value.
	/// </summary>
	public int GetCountOfBlockKind()
	{
		int count = 0;
		
		for (int i = (int)enum_G5_Block.eG5_Block_Normal; i < (int)enum_G5_Block.eG5_Block_Max; i++)
		{
			int iTemp = CountOfBlock((enum_G5_Block)i);
			if (iTemp != 0)
			{
				count++;
			}
		}
	
		return count;
	}

	/// <summary>
	/// Performs a player swap and records it. Both block codes are read before Swap exchanges the
	/// cells, so the record keeps the pre-swap contents that ItemSwapExplosion later compares.
	/// Returns fail when either position lies outside the grid or Swap refuses.
	/// </summary>
	public enum_G5_Swap_Code BoardSwap(byte _bPosHeight, byte _bPosWidth, enum_G5_Move_Direction _eDirection)
	{
		if (_bPosHeight >= m_MapHeight || _bPosWidth >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR :: BoardSwap ");
			
			return enum_G5_Swap_Code.eG5_Swap_Fail;
		}
		byte bBlockCode = (byte)m_Board[_bPosHeight, _bPosWidth].m_eBlock;
		// At an edge the helpers return the same index, so the target equals the start and Swap
		// refuses the move.
		byte bSwapPosHeight = GetSwapPosHeight(_bPosHeight, _eDirection);
		byte bSwapPosWidth = GetSwapPosWidth(_bPosWidth, _eDirection);
		
		if (bSwapPosHeight >= m_MapHeight || bSwapPosWidth >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR :: BoardSwap ");
			
			return enum_G5_Swap_Code.eG5_Swap_Fail;
		}
		
		byte bTargetBlockCode = (byte)m_Board[bSwapPosHeight, bSwapPosWidth].m_eBlock;
		
		if (!Swap(_bPosHeight, _bPosWidth, _eDirection))
		{
			return enum_G5_Swap_Code.eG5_Swap_Fail;
		}
		
		m_BoardSwap.Init();
		m_BoardSwap.Set(_bPosHeight, _bPosWidth, _eDirection, bBlockCode);
		m_BoardSwapTarget.Init();
		m_BoardSwapTarget.Set(bSwapPosHeight, bSwapPosWidth, _eDirection, bTargetBlockCode);
		
		return enum_G5_Swap_Code.eG5_Swap_Success;		
	}

	/// <summary>
	/// Exchanges two neighbouring cells when both hold a non-iced block, the direction is a real
	/// one, the target differs from the start and the target's IsSwap allows it. The start cell is
	/// copied into a temporary board first, so its state survives being overwritten. Calling this
	/// twice with the same arguments restores the grid, which BoardRollBack relies on.
	/// </summary>
	bool Swap(byte _bPosHeight, byte _bPosWidth, enum_G5_Move_Direction _eDirection)
	{
		if (!CheckSwap(_bPosHeight, _bPosWidth, _eDirection))
		{
			return false;
		}

		byte bSwapPosHeight = GetSwapPosHeight(_bPosHeight, _eDirection);
		byte bSwapPosWidth = GetSwapPosWidth(_bPosWidth, _eDirection);

		if (!CheckSwap(bSwapPosHeight, bSwapPosWidth, _eDirection))
		{
			return false;
		}

		if (!G5_Define.G5_BOARD_POS(_bPosHeight, _bPosWidth))
		{
			return false;
		}

		if (_bPosHeight == bSwapPosHeight && _bPosWidth == bSwapPosWidth)
		{
			return false;
		}

		if(!m_Board[bSwapPosHeight, bSwapPosWidth].IsSwap())
		{
			return false;
		}

		G5_Board pBoard = new G5_Board();
		pBoard.Set(m_Board[_bPosHeight, _bPosWidth]);
		m_Board[_bPosHeight, _bPosWidth].Set(m_Board[bSwapPosHeight, bSwapPosWidth]);
		m_Board[bSwapPosHeight, bSwapPosWidth].Set(pBoard);

		return true;
	}

	/// <summary>
	/// Row of the neighbour in the given direction. Up lowers the row and Down raises it. At an
	/// edge, and for any other direction, the row comes back unchanged; for example, row 0 moving
	/// Up stays 0.
	/// </summary>
	byte GetSwapPosHeight(byte _bPosHeight, enum_G5_Move_Direction _eDirection)
	{
		if (enum_G5_Move_Direction.eG5_Move_Direction_Up   == _eDirection)
		{
			return (byte)(_bPosHeight > 0 ? _bPosHeight - 1:_bPosHeight);
		}
		else if (enum_G5_Move_Direction.eG5_Move_Direction_Down == _eDirection)
		{
			return (byte)(_bPosHeight + 1 < m_MapHeight ? _bPosHeight + 1 : _bPosHeight);
		}

		return _bPosHeight;
	}

	/// <summary>
	/// Column of the neighbour: Left lowers it and Right raises it, with the same edge clamping as
	/// the row helper.
	/// </summary>
	byte GetSwapPosWidth(byte _bPosWidth, enum_G5_Move_Direction _eDirection)
	{
		if (enum_G5_Move_Direction.eG5_Move_Direction_Left   == _eDirection)
		{
			return (byte)(_bPosWidth > 0 ? _bPosWidth - 1 : _bPosWidth);
		}

		if (enum_G5_Move_Direction.eG5_Move_Direction_Right  == _eDirection)
		{
			return (byte)(_bPosWidth + 1 < m_MapWidth ? _bPosWidth + 1 : _bPosWidth);
		}

		return _bPosWidth;
	}

	/// <summary>
	/// A cell may take part in a swap only if it is on the board, the direction is neither None nor
	/// the end marker, it holds a block and it is not under ice.
	/// </summary>
	bool CheckSwap(byte _bPosHeight, byte _bPosWidth, enum_G5_Move_Direction _eDirection)
	{
		if ( !G5_Define.G5_BOARD_POS(_bPosHeight, _bPosWidth) ||
			 enum_G5_Move_Direction.eG5_Move_Direction_Enum_End == _eDirection ||
			 enum_G5_Move_Direction.eG5_Move_Direction_None == _eDirection)
		{
			return false;
		}

		if (enum_G5_Block.eG5_Block_None == m_Board[_bPosHeight, _bPosWidth].m_eBlock)
		{
			return false;
		}
		
		if (CheckIce(_bPosHeight, _bPosWidth))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Tests whether a swap would explode anything without keeping it. It swaps and records like
	/// BoardSwap, runs BoardExplosion in check mode so only m_CheckBoardExplosion is written, then
	/// lets BoardRollBack undo the swap and clear the record. The rollback runs whatever the
	/// result.
	/// </summary>
	public enum_G5_Swap_Code CheckBoardSwap(byte _bPosHeight, byte _bPosWidth, enum_G5_Move_Direction _eDirection)
	{
		if (_bPosHeight >= m_MapHeight || _bPosWidth >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR :: CheckBoardSwap ");

			return enum_G5_Swap_Code.eG5_Swap_Fail;
		}
	
		byte bBlockCode = (byte)m_Board[_bPosHeight, _bPosWidth].m_eBlock;
		byte bSwapPosHeight = GetSwapPosHeight(_bPosHeight, _eDirection);
		byte bSwapPosWidth = GetSwapPosWidth(_bPosWidth, _eDirection);

		if(bSwapPosHeight >= m_MapHeight || bSwapPosWidth >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR :: CheckBoardSwap ");

			return enum_G5_Swap_Code.eG5_Swap_Fail;
		}

		byte bTargetBlockCode = (byte)m_Board[bSwapPosHeight, bSwapPosWidth].m_eBlock;

		if (!Swap(_bPosHeight, _bPosWidth, _eDirection))
		{
			return enum_G5_Swap_Code.eG5_Swap_Fail;
		}

		m_BoardSwap.Init();
		m_BoardSwap.Set(_bPosHeight, _bPosWidth, _eDirection, bBlockCode);
		m_BoardSwapTarget.Init();
		m_BoardSwapTarget.Set(bSwapPosHeight, bSwapPosWidth, _eDirection, bTargetBlockCode);

		bool bReturn = false;

		if(BoardExplosion(true) == enum_G5_Explosion_Code.eG5_Explosion_Success)
		{
			bReturn = true;
		}

		// Rolls back before returning in both outcomes, so the grid is restored whether or not a
		// run was found.
		BoardRollBack();
		
		if(bReturn)
		{
			return enum_G5_Swap_Code.eG5_Swap_Success;
		}

		return enum_G5_Swap_Code.eG5_Swap_Fail;
	}

	/// <summary>
	/// True when the cell's layer is ice. An index past the grid is logged and reported as not
	/// iced.
	/// </summary>
	public bool CheckIce(byte Height, byte Width)
	{
		if (Height >= m_MapHeight || Width >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR :: CheckIce ");
			return false;
		}
		
		if(m_Board[Height, Width].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// True when the block value lies strictly between eG5_Block_ItemStart and eG5_Block_ItemEnd.
	/// Only the upper bounds are checked against the map size.
	/// </summary>
	public bool CheckItem(int Height, int Width)
	{
		if (Height >= m_MapHeight || Width >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR :: CheckItem ");
			return false;
		}

		int block = (int)m_Board[Height,Width].m_eBlock;
		if( (int)enum_G5_Block.eG5_Block_ItemStart < block && block < (int)enum_G5_Block.eG5_Block_ItemEnd )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tells whether the cell at (y, x) is the middle of a horizontal or vertical line of three
	/// equal to block. The item test pairs the centre with one neighbour at a time: it passes when
	/// both are plain blocks, or when both are items and item explosion is enabled.
	/// </summary>
	public bool IsExplosionBlock(int y, int x, enum_G5_Block block)
	{
		if(x<0 || x>= m_MapWidth)
		{
			return false;
		}
		if(y < 0 || y>= m_MapHeight)
		{
			return false;
		}

		if(x-1 >= 0 && m_Board[y,x-1].m_eBlock == block)
		{
			if(x+1 < m_MapWidth && m_Board[y,x+1].m_eBlock == block)
			{
				// Tried against the left neighbour first, then against the right one.
				if(( !CheckItem(y,x)    && !CheckItem(y,x-1))
					||
					(CheckItem(y,x)    && CheckItem(y,x-1)   && ST<G5_Item_Manager>.inst().m_IsItemExplosion) 
					)
				{
					return true;
				}
				else if(   (!CheckItem(y,x)    && !CheckItem(y,x+1))
						|| (CheckItem(y,x)    && CheckItem(y,x+1) && ST<G5_Item_Manager>.inst().m_IsItemExplosion) )
				{
					return true;
				}


			}
		}
		if(y-1 >= 0 && m_Board[y-1,x].m_eBlock == block)
		{
			if(y+1 <m_MapHeight && m_Board[y+1, x].m_eBlock == block)
			{
				if((!CheckItem(y,x)    && !CheckItem(y-1,x))
					|| (CheckItem(y,x)    && CheckItem(y-1,x) && ST<G5_Item_Manager>.inst().m_IsItemExplosion)
				    )
				{
					return true;
				}
				else if((!CheckItem(y,x)    && !CheckItem(y+1,x))
					|| (CheckItem(y,x)    && CheckItem(y+1,x) && ST<G5_Item_Manager>.inst().m_IsItemExplosion))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns success as soon as any row or column holds a run of three or more equal blocks,
	/// without recording anything. Empty cells, ItemEnd cells and cells without a board end a run.
	/// Cells already flagged as exploding are skipped without extending or breaking it. A run is
	/// tested when it ends: in a row A A A B the count is 3 when B is reached.
	/// </summary>
	public enum_G5_Explosion_Code CheckAllExplosionCheck()
	{		
		enum_G5_Block eLastBlock = enum_G5_Block.eG5_Block_None;
		byte bEqualCount  = 0;
		bool bLastBlockItem   = false;
		bool bThisBlockItem   = false;
		
		for (byte bTempHeight = 0; bTempHeight < m_MapHeight; bTempHeight++)
		{
			eLastBlock = enum_G5_Block.eG5_Block_None;
			bEqualCount  = 0;
			for (byte bTempWidth = 0; bTempWidth < m_MapWidth; bTempWidth++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[bTempHeight, bTempWidth].m_eBlock)||
				    (enum_G5_Block.eG5_Block_ItemEnd == m_Board[bTempHeight, bTempWidth].m_eBlock)||
					(enum_G5_Board.eG5_Board_None == m_Board[bTempHeight, bTempWidth].m_eBoard))
				{
					if (bEqualCount >= 3)
					{
						return enum_G5_Explosion_Code.eG5_Explosion_Success;
					}
					eLastBlock = enum_G5_Block.eG5_Block_None;
					bEqualCount  = 0;
					continue;
				}

				if (m_Board[bTempHeight, bTempWidth].m_bExplosion)
				{
					continue;
				}

				bThisBlockItem = CheckItem(bTempHeight, bTempWidth);
				if (eLastBlock == m_Board[bTempHeight, bTempWidth].m_eBlock)
				{
					// The run grows only when "the two cells' item flags are equal" equals
					// m_IsItemExplosion. With item explosion on, two plain cells of the same kind
					// keep the run going.
					if( ( !(bTempWidth==0 && eLastBlock == enum_G5_Block.eG5_Block_None) )
						&& 
						((bThisBlockItem == bLastBlockItem) == ST<G5_Item_Manager>.inst().m_IsItemExplosion) )
					{
						bLastBlockItem = bThisBlockItem;
						bEqualCount++;
						continue;
					}
				}

				if (bEqualCount >= 3)
				{
					return enum_G5_Explosion_Code.eG5_Explosion_Success;
				}
				// A different block starts a new run of length one.
				bEqualCount  = 1;
				eLastBlock = m_Board[bTempHeight, bTempWidth].m_eBlock;
				bLastBlockItem = bThisBlockItem;
			}

			// Handles a run that reaches the last column, because no later cell ends it.
			if (bEqualCount >= 3)
			{
				return enum_G5_Explosion_Code.eG5_Explosion_Success;
			}
		}

		// Same scan down each column.
		eLastBlock = enum_G5_Block.eG5_Block_None;
		bEqualCount  = 0;
		for (byte bTempWidth = 0; bTempWidth < m_MapWidth; bTempWidth++)
		{
			eLastBlock = enum_G5_Block.eG5_Block_None;
			bEqualCount  = 0;
			for (byte bTempHeight = 0; bTempHeight < m_MapHeight; bTempHeight++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[bTempHeight, bTempWidth].m_eBlock)||
					(enum_G5_Block.eG5_Block_ItemEnd == m_Board[bTempHeight, bTempWidth].m_eBlock)||
					(enum_G5_Board.eG5_Board_None == m_Board[bTempHeight, bTempWidth].m_eBoard))
				{
					if (bEqualCount >= 3)
					{
						return enum_G5_Explosion_Code.eG5_Explosion_Success;
					}
					eLastBlock    = enum_G5_Block.eG5_Block_None;
					bEqualCount    = 0;
					continue;
				}
				
				if (m_Board[bTempHeight, bTempWidth].m_bExplosion)
				{
					continue;
				}
				
				bThisBlockItem = CheckItem(bTempHeight, bTempWidth);
				if (eLastBlock == m_Board[bTempHeight, bTempWidth].m_eBlock)
				{
					if( ( !(bTempHeight==0 && eLastBlock == enum_G5_Block.eG5_Block_None) )
					    && 
					   ((bThisBlockItem == bLastBlockItem) == ST<G5_Item_Manager>.inst().m_IsItemExplosion) )
					{
						bLastBlockItem = bThisBlockItem;
						bEqualCount++;
						continue;
					}
				}
				
				if (bEqualCount >= 3)
				{
					return enum_G5_Explosion_Code.eG5_Explosion_Success;
				}
				bEqualCount  = 1;
				eLastBlock = m_Board[bTempHeight, bTempWidth].m_eBlock;
				bLastBlockItem = bThisBlockItem;
			}
			if (bEqualCount >= 3)
			{
				return enum_G5_Explosion_Code.eG5_Explosion_Success;
			}
			
		}
		return enum_G5_Explosion_Code.eG5_Explosion_Fail;
	}

	/// <summary>
	/// Scans from the bottom row up and reports success when some cell is the centre of a
	/// three-in-line according to IsExplosionBlock. Longer runs are found through their inner
	/// cells.
	/// </summary>
	public enum_G5_Explosion_Code CheckAllExplosionCheck3()
	{
		for (int i = m_MapHeight - 1; i >= 0; i--)
		{		
			for (byte j = 0; j < m_MapWidth; j++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[i, j].m_eBlock))
				{
					continue;
				}
				
				if ((enum_G5_Block.eG5_Block_ItemEnd == m_Board[i,j].m_eBlock))
				{
					continue;
				}
				
				if(IsExplosionBlock(i, j, m_Board[i, j].m_eBlock))
				{
					return enum_G5_Explosion_Code.eG5_Explosion_Success;
				}
			}
		}
		return enum_G5_Explosion_Code.eG5_Explosion_Fail;
	}

	/// <summary>
	/// Walk-based test. For each cell it collects same-kind cells to the right and left (in a
	/// second pass, below and above) into m_ExplosionCount, and reports success once a walk has
	/// gathered three. As a side effect it empties m_BoardExplosion's explosion list.
	/// </summary>
	public enum_G5_Explosion_Code CheckAllExplosionCheck2()
	{
		int                 index = 0;
		for (int i = 0; i < m_MapHeight*m_MapWidth; i++)
		{
			m_ExplosionCount[i].m_Height = m_ExplosionCount[i].m_Width = 0;
		}
		
		bool            leftside_read_loop, rightside_read_loop;
		int             cy, cx;
		
		leftside_read_loop = rightside_read_loop = false;
		cy = cx = 0;
		
		m_BoardExplosion.InitExplosionList();
		
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				// The count left by the previous cell's walk is tested here, before index is reset
				// for the current cell.
				if (index >= 3)
				{
					return enum_G5_Explosion_Code.eG5_Explosion_Success;
				}
				
				index = 0; 
				m_ExplosionCount[index].m_Width = j;
				m_ExplosionCount[index].m_Height = i;
				index++;
				
				cy = i;
				cx = j;
				
				leftside_read_loop = rightside_read_loop = false;

				// Each step looks one cell further on both sides. leftside_read_loop stops the
				// walk toward higher columns and rightside_read_loop the walk toward lower
				// columns, once a side meets a different block, a failed item pairing or a cell
				// outside the useful board. The loop ends when both have stopped.
				for(int count = 0; count < m_MapWidth; count++)
				{
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS(cy,(j+count+1)) && CheckUsefulness(cy, (j+count+1)) &&
						leftside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						// Same pairing rule as IsExplosionBlock: both plain, or both items with
						// item explosion on.
						if (!CheckItem(cy,cx)    && !CheckItem(cy,(j+count+1))
						    ||(CheckItem(cy,cx)    && CheckItem(cy,(j+count+1))   && ST<G5_Item_Manager>.inst().m_IsItemExplosion)
						    )
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[cy, j + count + 1].m_eBlock)
							{
								m_ExplosionCount[index].m_Width = j + count + 1;
								m_ExplosionCount[index].m_Height = cy;
								index++;
							}
							else 
							{
								leftside_read_loop = true;
							}
						}
						else
						{
							leftside_read_loop = true;
						}
					}
					else
					{
						leftside_read_loop = true;
					}
					
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS(cy,(j-count-1)) && CheckUsefulness(cy, (j-count-1)) &&
						rightside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if ( !CheckItem(cy,cx)    && !CheckItem(cy,(j-count-1))
						    || (CheckItem(cy,cx)    && CheckItem(cy,(j-count-1)) && ST<G5_Item_Manager>.inst().m_IsItemExplosion)
						    )
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[cy, j - count - 1].m_eBlock)
							{
								m_ExplosionCount[index].m_Width = j - count - 1;
								m_ExplosionCount[index].m_Height = cy;
								index++;
							}
							else 
							{
								rightside_read_loop = true;
							}
						}
						else
						{
							rightside_read_loop = true;
						}
					}
					else
					{
						rightside_read_loop = true;
					}
					
					if ((leftside_read_loop == true) && (rightside_read_loop == true))
					{
						break;
					}
				}
			}
		}
		
		
		// Vertical pass with the same structure. Here leftside_read_loop governs the walk downward
		// and rightside_read_loop the walk upward.
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if (index >= 3)
				{
					return enum_G5_Explosion_Code.eG5_Explosion_Success;
				}
				
				index = 0; 
				m_ExplosionCount[index].m_Width = j;
				m_ExplosionCount[index].m_Height = i;
				index++;
				
				cy = i;
				cx = j;
				
				leftside_read_loop = rightside_read_loop = false;

				for(int count = 0; count < m_MapHeight; count++)
				{
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS((i+count+1),cx) && CheckUsefulness((i+count+1), cx) &&
						leftside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if (!CheckItem(cy,cx)    && !CheckItem((i+count+1),cx )
						    || (CheckItem(cy,cx)    && CheckItem((i+count+1),cx)  && ST<G5_Item_Manager>.inst().m_IsItemExplosion))
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[i+count+1, cx].m_eBlock)
							{
								m_ExplosionCount[index].m_Width = cx;
								m_ExplosionCount[index].m_Height = i+count+1;
								index++;
							}
							else 
							{
								leftside_read_loop = true;
							}
						}
						else
						{
							leftside_read_loop = true;
						}
					}
					else
					{
						leftside_read_loop = true;
					}
					
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS((i-count-1),cx) && CheckUsefulness((i-count-1), cx) &&
						rightside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if ( !CheckItem(cy,cx)    && !CheckItem((i-count-1),cx)  
						    || (CheckItem(cy,cx)    && CheckItem((i-count-1),cx) && ST<G5_Item_Manager>.inst().m_IsItemExplosion))
						    
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[i - count - 1, cx].m_eBlock)
							{
								m_ExplosionCount[index].m_Width = cx;
								m_ExplosionCount[index].m_Height = i - count - 1;
								index++;
							}
							else 
							{
								rightside_read_loop = true;
							}
						}
						else
						{
							rightside_read_loop = true;
						}
					}
					else
					{
						rightside_read_loop = true;
					}
					
					if ((leftside_read_loop == true) && (rightside_read_loop == true))
					{
						break;
					}
				}
			}
		}


		return enum_G5_Explosion_Code.eG5_Explosion_Fail;
	}

	/// <summary>
	/// Run finder for a whole board, used outside a direct swap. It empties the explosion list,
	/// scans every row and then every column, and hands each finished run of three or more to
	/// AllCheckWidthExplosion or AllCheckHeightExplosion, which record and explode it. Returns fail
	/// when the explosion list is still empty. Otherwise it clears the swap record and, if asked,
	/// updates the boards through CheckBoard.
	/// </summary>
	public enum_G5_Explosion_Code AllExplosionCheck(bool IsCheckBoard)
	{
		m_BoardExplosion.InitExplosionList();

		enum_G5_Block eLastBlock = enum_G5_Block.eG5_Block_None;
		byte bEqualCount  = 0;
		bool bLastBlockItem   = false;
		bool bThisBlockItem   = false;
		int  iExplosionCount = 0;
		byte bTempHeight;
		byte bTempWidth;

		for (bTempHeight = 0; bTempHeight < m_MapHeight; bTempHeight++)
		{
			eLastBlock = enum_G5_Block.eG5_Block_None;
			bEqualCount  = 0;

			for (bTempWidth = 0; bTempWidth < m_MapWidth; bTempWidth++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[bTempHeight, bTempWidth].m_eBlock)||
					enum_G5_Block.eG5_Block_ItemEnd == m_Board[bTempHeight, bTempWidth].m_eBlock ||
					enum_G5_Board.eG5_Board_None == m_Board[bTempHeight, bTempWidth].m_eBoard)
				{
					// The run ended just before this column, so its cells are columns bTempWidth -
					// bEqualCount to bTempWidth - 1. At column 5 with a count of 3, those are 2, 3
					// and 4. The second condition keeps the byte start index from wrapping below
					// zero.
					if(bEqualCount >= 3 && bTempWidth >= bEqualCount)
					{
						for(byte k = (byte)(bTempWidth - bEqualCount); k < bTempWidth; ++k)
						{
							m_ExplosionCount[iExplosionCount].m_Width  = k;
							m_ExplosionCount[iExplosionCount].m_Height = bTempHeight;
							iExplosionCount++;
						}
						AllCheckWidthExplosion(iExplosionCount, m_ExplosionCount, true);
						// The scratch index restarts after each run, so m_ExplosionCount holds one
						// run at a time.
						iExplosionCount = 0;
					}
			
					eLastBlock = enum_G5_Block.eG5_Block_None;
					bEqualCount  = 0;
					continue;
				}

				if (m_Board[bTempHeight, bTempWidth].m_bExplosion)
				{
					continue;
				}
				
				bThisBlockItem = CheckItem(bTempHeight, bTempWidth);
				
				if (eLastBlock == m_Board[bTempHeight, bTempWidth].m_eBlock)
				{
					if( ( !(bTempWidth==0 && eLastBlock == enum_G5_Block.eG5_Block_None) )
						 && 
						((bThisBlockItem == bLastBlockItem) == ST<G5_Item_Manager>.inst().m_IsItemExplosion) )
					{
						bLastBlockItem = bThisBlockItem;
						bEqualCount++;
						continue;
					}
				}
				
				// Sends a client error notice when the count exceeds the column index. The range
				// below is then not built.
				if(bTempWidth < bEqualCount)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempWidth +" ,  "+ bEqualCount);
				}
				
				if (bEqualCount >= 3 && bTempWidth >= bEqualCount)
				{
					for(byte k = (byte)(bTempWidth - bEqualCount); k < bTempWidth; ++k)
					{
						m_ExplosionCount[iExplosionCount].m_Width  = k;
						m_ExplosionCount[iExplosionCount].m_Height = bTempHeight;
						iExplosionCount++;
					}
					AllCheckWidthExplosion(iExplosionCount, m_ExplosionCount, true);
					iExplosionCount = 0;
					bEqualCount  = 0;
				}
				// The current cell starts the next run with a count of one.
				bEqualCount  = 1;
				eLastBlock = m_Board[bTempHeight, bTempWidth ].m_eBlock;
				bLastBlockItem = bThisBlockItem;
			}
			// After the loop bTempWidth equals the map width, so a run touching the right edge is
			// flushed here with the same range formula.
			if(bTempWidth < bEqualCount)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempWidth +" ,  "+ bEqualCount);
			}
			if (bEqualCount >= 3 && bTempWidth >= bEqualCount)
			{
				for(int k = (int)(bTempWidth - bEqualCount); k < bTempWidth; ++k)
				{
					m_ExplosionCount[iExplosionCount].m_Width  = k;
					m_ExplosionCount[iExplosionCount].m_Height = bTempHeight;
					iExplosionCount++;
				}

				AllCheckWidthExplosion(iExplosionCount, m_ExplosionCount, true);
				iExplosionCount = 0;
				bEqualCount  = 0;
			}
		}

		// Same procedure down each column, with rows in place of columns.
		for (bTempWidth = 0; bTempWidth < m_MapWidth; bTempWidth++)
		{
			eLastBlock = enum_G5_Block.eG5_Block_None;
			bEqualCount  = 0;
			for (bTempHeight = 0; bTempHeight < m_MapHeight; bTempHeight++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[bTempHeight, bTempWidth].m_eBlock)||
					enum_G5_Block.eG5_Block_ItemEnd == m_Board[bTempHeight, bTempWidth].m_eBlock ||
					enum_G5_Board.eG5_Board_None == m_Board[bTempHeight, bTempWidth].m_eBoard)
				{
					if(bEqualCount >= 3 && bTempHeight >= bEqualCount)
					{
						for(int k = bTempHeight - bEqualCount; k < bTempHeight; k++)
						{
							m_ExplosionCount[iExplosionCount].m_Width = bTempWidth;
							m_ExplosionCount[iExplosionCount].m_Height= k;
							iExplosionCount++;
						}

						AllCheckHeightExplosion(iExplosionCount, m_ExplosionCount, true);
						iExplosionCount = 0;
					}

					eLastBlock = enum_G5_Block.eG5_Block_None;
					bEqualCount  = 0;
					continue;
				}
				
				if (m_Board[bTempHeight, bTempWidth].m_bExplosion)
				{
					continue;
				}

				bThisBlockItem = CheckItem(bTempHeight, bTempWidth);
				
				if (eLastBlock == m_Board[bTempHeight, bTempWidth].m_eBlock)
				{
					if( !(bTempHeight==0 && eLastBlock == enum_G5_Block.eG5_Block_None)
					   && 
					   ((bThisBlockItem == bLastBlockItem) == ST<G5_Item_Manager>.inst().m_IsItemExplosion) )
					{
						bLastBlockItem = bThisBlockItem;
						bEqualCount++;
						continue;
					}
				}
				
				if(bTempHeight < bEqualCount)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempHeight +" ,  "+ bEqualCount);
				}
				
				if (bEqualCount >= 3 && bTempHeight >= bEqualCount)
				{
					for(int k = bTempHeight - bEqualCount; k < bTempHeight; k++)
					{
						m_ExplosionCount[iExplosionCount].m_Width = bTempWidth;
						m_ExplosionCount[iExplosionCount].m_Height= k;
						iExplosionCount++;
					}

					AllCheckHeightExplosion(iExplosionCount, m_ExplosionCount, true);
					iExplosionCount = 0;
					bEqualCount  = 0;
				}
				
				bEqualCount  = 1;
				eLastBlock = m_Board[bTempHeight, bTempWidth].m_eBlock;
				bLastBlockItem = bThisBlockItem;
			}
			
			if(bTempHeight < bEqualCount)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempHeight +" ,  "+ bEqualCount);
			}
			if (bEqualCount >= 3 && bTempHeight >= bEqualCount)
			{
				for(int k = bTempHeight - bEqualCount; k < bTempHeight; k++)
				{
					m_ExplosionCount[iExplosionCount].m_Width = bTempWidth;
					m_ExplosionCount[iExplosionCount].m_Height= k;
					iExplosionCount++;
				}
				AllCheckHeightExplosion(iExplosionCount, m_ExplosionCount, true);
				iExplosionCount = 0;
				bEqualCount  = 0;
			}
		}

		// Only the plain explosion list decides. Cells that went solely to the ice or item lists
		// do not make the call succeed.
		if(m_BoardExplosion.GetExplosionSize() == 0)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}

		m_BoardSwap.Init();
		m_BoardSwapTarget.Init();
		
		if(IsCheckBoard)
		{
			CheckBoard();
		}
		
		return enum_G5_Explosion_Code.eG5_Explosion_Success;		
	}

	/// <summary>
	/// Variant of AllExplosionCheck in which empty, ItemEnd and board-less cells are skipped
	/// without ending the current run, so a run can continue past them. The cells of a finished run
	/// are still counted back from the current index.
	/// </summary>
	public enum_G5_Explosion_Code AllExplosionCheck3(bool IsCheckBoard)
	{
		m_BoardExplosion.InitExplosionList();

		enum_G5_Block eLastBlock = enum_G5_Block.eG5_Block_None;
		byte bEqualCount  = 0;
		bool bLastBlockItem   = false;
		bool bThisBlockItem   = false;

		int       _iExplosionCount = 0;
		byte bTempHeight;
		byte bTempWidth;

		for (bTempHeight = 0; bTempHeight < m_MapHeight; bTempHeight++)
		{
			eLastBlock = enum_G5_Block.eG5_Block_None;
			bEqualCount  = 0;
			_iExplosionCount = 0;
			for (bTempWidth = 0; bTempWidth < m_MapWidth; bTempWidth++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[bTempHeight, bTempWidth].m_eBlock)||
				    enum_G5_Block.eG5_Block_ItemEnd == m_Board[bTempHeight, bTempWidth].m_eBlock ||
					enum_G5_Board.eG5_Board_None == m_Board[bTempHeight, bTempWidth].m_eBoard)
				{
					continue;
				}
				
				if (m_Board[bTempHeight, bTempWidth].m_bExplosion)
				{
					continue;
				}
				
				bThisBlockItem = CheckItem(bTempHeight, bTempWidth);
				
				// Extends the run only with a known previous block, outside index 0, under the
				// same item-flag rule as the other scans.
				if (eLastBlock != enum_G5_Block.eG5_Block_None &&
				    eLastBlock == m_Board[bTempHeight, bTempWidth].m_eBlock &&
				    bTempWidth != 0 &&
				    (bThisBlockItem == bLastBlockItem) == ST<G5_Item_Manager>.inst().m_IsItemExplosion)
				{
					bLastBlockItem = bThisBlockItem;
					bEqualCount++;
					continue;
				}

				if(bTempWidth < bEqualCount)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempWidth +" ,  "+ bEqualCount);
				}

				if (bEqualCount >= 3 && bTempWidth >= bEqualCount)
				{
					for(int k = (int)(bTempWidth - bEqualCount); k < bTempWidth; ++k)
					{
						m_ExplosionCount[_iExplosionCount].m_Width  = k;
						m_ExplosionCount[_iExplosionCount].m_Height = bTempHeight;
						_iExplosionCount++;
					}
					AllCheckWidthExplosion(_iExplosionCount, m_ExplosionCount, true);
					_iExplosionCount = 0;
					bEqualCount = 0;
				}
				bEqualCount  = 1;
				eLastBlock = m_Board[bTempHeight, bTempWidth ].m_eBlock;
				bLastBlockItem = bThisBlockItem;
			}
			
			// The end-of-row test uses bTempWidth - 1. For example, width 8 with a 3-run in
			// columns 5 to 7 gives 7 >= 3 and flushes columns 5, 6 and 7.
			if(bTempWidth-1 < bEqualCount)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempWidth +" ,  "+ bEqualCount);
			}
			if (bEqualCount >= 3 && (int)bTempWidth -1 >= bEqualCount)
			{
				for(int k = (int)( bTempWidth - bEqualCount); k < bTempWidth; ++k)
				{
					m_ExplosionCount[_iExplosionCount].m_Width  = k;
					m_ExplosionCount[_iExplosionCount].m_Height = bTempHeight;
					_iExplosionCount++;
				}
				AllCheckWidthExplosion(_iExplosionCount, m_ExplosionCount, true);
				_iExplosionCount = 0;
				bEqualCount = 0;
			}
		}
		
		for (bTempWidth = 0; bTempWidth < m_MapWidth; bTempWidth++)
		{
			eLastBlock = enum_G5_Block.eG5_Block_None;
			bEqualCount  = 0;
			_iExplosionCount = 0;
			for (bTempHeight = 0; bTempHeight < m_MapHeight; bTempHeight++)
			{
				if ((enum_G5_Block.eG5_Block_None == m_Board[bTempHeight, bTempWidth].m_eBlock)||
					enum_G5_Block.eG5_Block_ItemEnd == m_Board[bTempHeight, bTempWidth].m_eBlock ||
					enum_G5_Board.eG5_Board_None == m_Board[bTempHeight, bTempWidth].m_eBoard)
				{
					continue;
				}

				if (m_Board[bTempHeight, bTempWidth].m_bExplosion)
				{
					continue;
				}
				
				bThisBlockItem = CheckItem(bTempHeight, bTempWidth);
				
				if (eLastBlock != enum_G5_Block.eG5_Block_None &&
				    eLastBlock == m_Board[bTempHeight, bTempWidth].m_eBlock &&
				    bTempHeight != 0 &&
				    (bThisBlockItem == bLastBlockItem) == ST<G5_Item_Manager>.inst().m_IsItemExplosion)
				{
					bEqualCount++;
					bLastBlockItem = bThisBlockItem;
					continue;
				}

				if(bTempHeight < bEqualCount)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempHeight +" ,  "+ bEqualCount);
				}

				if (bEqualCount >= 3 && (int)bTempHeight >= bEqualCount)
				{
					for(int k = bTempHeight - bEqualCount; k < bTempHeight; k++)
					{
						m_ExplosionCount[_iExplosionCount].m_Width = bTempWidth;
						m_ExplosionCount[_iExplosionCount].m_Height= k;
						_iExplosionCount++;
					}
					AllCheckHeightExplosion(_iExplosionCount, m_ExplosionCount, true);
					_iExplosionCount = 0;
					bEqualCount = 0;
				}
				bEqualCount  = 1;
				eLastBlock = m_Board[bTempHeight, bTempWidth].m_eBlock;
				bLastBlockItem = bThisBlockItem;
			}
			
			if(bTempHeight-1 < bEqualCount)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AllExplosionCheck   "+bTempHeight +" ,  "+ bEqualCount);
			}
			if (bEqualCount >= 3 && (int)bTempHeight - 1 >= bEqualCount)
			{
				for(int k = (int)( bTempHeight - bEqualCount); k < bTempHeight; k++)
				{
					m_ExplosionCount[_iExplosionCount].m_Width = bTempWidth;
					m_ExplosionCount[_iExplosionCount].m_Height= k;
					_iExplosionCount++;
				}
				AllCheckHeightExplosion(_iExplosionCount, m_ExplosionCount, true);
				_iExplosionCount = 0;
				bEqualCount = 0;
			}
		} 
		if(m_BoardExplosion.GetExplosionSize() == 0)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}
		
		m_BoardSwap.Init();
		m_BoardSwapTarget.Init();
		
		if(IsCheckBoard)
		{
			CheckBoard();
		}
		
		 return enum_G5_Explosion_Code.eG5_Explosion_Success;		
	}
	
	/// <summary>
	/// Walk-based recorder. Every cell not flagged as exploding becomes the centre of a walk to the
	/// right and left, and the collected cells go to AllCheckWidthExplosion whatever their count;
	/// that method only acts on three or more. The same is then done up and down. Each unflagged
	/// member of a run starts its own walk.
	/// </summary>
	public enum_G5_Explosion_Code AllExplosionCheck2(bool IsCheckBoard)
	{
		int                 index = 0;
		bool            leftside_read_loop, rightside_read_loop;
		int	      cy, cx;
		leftside_read_loop = rightside_read_loop = false;
		cy = cx = 0;
		
		m_BoardExplosion.InitExplosionList();
		
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if(m_Board[i,j].m_bExplosion == true)
				{	
					continue;
				}
				index = 0; 
				// Entry 0 is the centre. It is followed by cells to the right interleaved with
				// cells to the left, so entries are not in column order.
				m_ExplosionCount2[index].m_Width  = j;
				m_ExplosionCount2[index].m_Height = i;
				index++;
				
				cy = i;
				cx = j;
				
				leftside_read_loop = rightside_read_loop = false;

				for(int count = 0; count < m_MapWidth; count++)
				{
					
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS(cy,(j+count+1)) && CheckUsefulness(cy, (j+count+1)) &&
						false == leftside_read_loop  &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if (!CheckItem(cy,cx)    && !CheckItem(cy,(j+count+1))
						    ||(CheckItem(cy,cx)    && CheckItem(cy,(j+count+1))     && ST<G5_Item_Manager>.inst().m_IsItemExplosion)
						    )
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[cy, j + count + 1].m_eBlock)
							{
								m_ExplosionCount2[index].m_Width  = j + count + 1;
								m_ExplosionCount2[index].m_Height = cy;
								index++;
							}
							else 
							{
								leftside_read_loop = true;
							}
						}
						else
						{
							leftside_read_loop = true;
						}
					}
					else
					{
						leftside_read_loop = true;
					}
					
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS(cy,(j-count-1)) && CheckUsefulness(cy, (j-count-1)) &&
						rightside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if (!CheckItem(cy,cx)    && !CheckItem(cy,(j-count-1))  
						    ||(CheckItem(cy,cx)    && CheckItem(cy,(j-count-1)) && ST<G5_Item_Manager>.inst().m_IsItemExplosion))
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[cy, j - count - 1].m_eBlock)
							{
								m_ExplosionCount2[index].m_Width = j - count - 1;
								m_ExplosionCount2[index].m_Height = cy;
								index++;
							}
							else 
							{
								rightside_read_loop = true;
							}
						}
						else
						{
							rightside_read_loop = true;
						}
						
					}
					else
					{
						rightside_read_loop = true;
					}
					
					if ((leftside_read_loop == true) && (rightside_read_loop == true))
					{
						break;
					}
				}
				AllCheckWidthExplosion(index, m_ExplosionCount2, true);
			}
		}
		
		index = 0;
		leftside_read_loop = rightside_read_loop = false; 
		cy =cx =0;
		
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				
				if(m_Board[i,j].m_bExplosion == true)
				{	
					continue;
				}
				index = 0; 
				m_ExplosionCount2[index].m_Width = j;
				m_ExplosionCount2[index].m_Height = i;
				index++;
				
				cy = i;
				cx = j;
				
				leftside_read_loop = rightside_read_loop = false;
				
				for(int count = 0; count < m_MapHeight; count++)
				{
					
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS((i+count+1),cx) && CheckUsefulness((i+count+1), cx) &&
						leftside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if (!CheckItem(cy,cx)    && !CheckItem((i+count+1),cx )
						    || (CheckItem(cy,cx)    && CheckItem((i+count+1),cx) && ST<G5_Item_Manager>.inst().m_IsItemExplosion))
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[i + count + 1, cx].m_eBlock)
							{
								m_ExplosionCount2[index].m_Width = cx;
								m_ExplosionCount2[index].m_Height = i + count + 1;
								index++;
							}
							else 
							{
								leftside_read_loop = true;
							}
						}
						else
						{
							leftside_read_loop = true;
						}
					}
					else
					{
						leftside_read_loop = true;
					}
					
					if (G5_Define.G5_BOARD_POS(cy,cx) && CheckUsefulness(cy, cx) &&
						G5_Define.G5_BOARD_POS((i-count-1),cx) && CheckUsefulness((i-count-1), cx) &&
						rightside_read_loop == false &&
					    m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_None &&
						m_Board[cy,cx].m_eBlock != enum_G5_Block.eG5_Block_ItemEnd)
					{
						if ( !CheckItem(cy,cx)    && !CheckItem((i-count-1),cx)  
						    || (CheckItem(cy,cx)    && CheckItem((i-count-1),cx) && ST<G5_Item_Manager>.inst().m_IsItemExplosion))
						    
						{
							if (m_Board[cy, cx].m_eBlock == m_Board[i - count - 1, cx].m_eBlock)
							{
								m_ExplosionCount2[index].m_Width = cx;
								m_ExplosionCount2[index].m_Height = i - count - 1;
								index++;
							}
							else 
							{
								rightside_read_loop = true;
							}
						}
						else
						{
							rightside_read_loop = true;
						}
						
					}
					else
					{
						rightside_read_loop = true;
					}
					
					if ((leftside_read_loop == true) && (rightside_read_loop == true))
					{
						break;
					}
				}
				
				AllCheckHeightExplosion(index, m_ExplosionCount2, true);
			}
		}
		
		if(m_BoardExplosion.GetExplosionSize() == 0)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}
		
		m_BoardSwap.Init();
		m_BoardSwapTarget.Init();
		
		if(IsCheckBoard)
		{
			CheckBoard();
		}
		
		return enum_G5_Explosion_Code.eG5_Explosion_Success;		
	}

	/// <summary>
	/// Picks a cell inside the inclusive rectangle from (sx, sy) to (dx, dy), where x is the
	/// column, that is not iced and has a board. Ten random tries come first; the upper bounds
	/// passed to Random.Range are raised by one so dx and dy can be drawn. Then a row-by-row scan
	/// takes the first fitting cell. If none fits, an error notice is sent and false returned, with
	/// gx and gy unchanged.
	/// </summary>
	public bool GetFindItemSlot(byte sx, byte sy, byte dx, byte dy, ref byte gx, ref byte gy)
	{
		int i = 0;
		for(i = 0; i < 10; ++i)
		{
			byte tempx = (byte)Random.Range((int)sx, dx+1);
			byte tempy = (byte)Random.Range((int)sy, dy+1);

			if(!CheckIce(tempy, tempx) && m_Board[tempy,tempx].m_eBoard != enum_G5_Board.eG5_Board_None)
			{
				gx = tempx;
				gy = tempy;
				return true;
			}
		}
		// i equals 10 whenever the random loop ran to the end without returning.
		if(i == 10)
		{
			for(byte S = sy; S <= dy; ++S)
			{
				for(byte h = sx; h <= dx; ++h)
				{
					if(!CheckIce(S, h) && m_Board[S,h].m_eBoard != enum_G5_Board.eG5_Board_None)
					{
						gx = h;
						gy = S;
						return true;
					}
				}
			}
		}
		ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("아이템 들어갈 자리 부재 "+sx+" , "+sy+" , "+dx+" , "+dy);
		return false;
	}

	/// <summary>
	/// Applies a horizontal run of CheckCount cells from ExplosionCount. For three or more, each
	/// non-empty cell is sorted: an item, when item explosion is on, fires through UseItem and
	/// joins the item list. An iced cell joins the ice list, and also the explosion list with its
	/// ice broken in a four-run with lightning equipped or a five-run with ice or lightning
	/// equipped. Any other cell joins the explosion list. Every cell not fired as an item gets
	/// Explosion. Then a special item may be queued.
	/// </summary>
	void AllCheckWidthExplosion(int CheckCount, POINT[] ExplosionCount, bool _IsItemCreate)
	{
		if (CheckCount >= 3)
		{
			for (int i = 0; i < CheckCount; i++)
			{
				if (enum_G5_Block.eG5_Block_None == m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock)
				{
					continue;
				}

				if(CheckItem(ExplosionCount[i].m_Height, ExplosionCount[i].m_Width) && ST<G5_Item_Manager>.inst().m_IsItemExplosion)
				{
					UseItem(ExplosionCount[i].m_Height, ExplosionCount[i].m_Width, 
					        m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock, false);
					m_BoardExplosion.AddItemExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
				}
				else
				{
					if (CheckIce((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width))
					{
						m_BoardExplosion.AddIceExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (byte)(int)m_Board[(byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width].m_eBlock);
						// The ice is broken through IceExplosion only in these cases; otherwise
						// the cell stays only in the ice list.
						if (CheckCount == 4 && m_ItemManager.m_IsLightningEquip)
						{
							m_BoardExplosion.AddExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
							m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].IceExplosion();
						}
						else if (CheckCount >= 5)
						{
							if(m_ItemManager.m_IsIceEquip || m_ItemManager.m_IsLightningEquip)
							{
								m_BoardExplosion.AddExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
								m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].IceExplosion();
							}
						}
					}
					else
					{
						m_BoardExplosion.AddExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
					}
					
					m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].Explosion();
				}
			}
		}

		if(_IsItemCreate)
		{
			// A five-run with ice equipped makes a Blizzard; otherwise a four-run with lightning
			// equipped makes a ThunderBolt. The item is placed on a cell chosen by GetFindItemSlot
			// within the run's row.
			if (CheckCount >= 5 && m_ItemManager.m_IsIceEquip)
			{
				byte gridx = 0;
				byte gridy = (byte)ExplosionCount[0].m_Height;
				// Entries 0 and 4 give the column span searched, and the run's row is used for
				// both row bounds.
				if(GetFindItemSlot((byte)ExplosionCount[0].m_Width, gridy, (byte)ExplosionCount[4].m_Width, gridy, ref gridx, ref gridy))
				{
					m_BoardExplosion.AddMakeItemList(gridy, gridx, (int)enum_G5_Block.eG5_Block_Blizzard, ExplosionCount, CheckCount);
				}
			}
			else if (CheckCount >= 4 && m_ItemManager.m_IsLightningEquip)
			{
				byte gridx = 0;
				byte gridy = (byte)ExplosionCount[0].m_Height;
				// For a four-run, entries 0 and 3 give the span.
				if(GetFindItemSlot((byte)ExplosionCount[0].m_Width, gridy, (byte)ExplosionCount[3].m_Width, gridy, ref gridx, ref gridy))
				{
					m_BoardExplosion.AddMakeItemList(gridy, gridx, (int)enum_G5_Block.eG5_Block_ThunderBolt, ExplosionCount, CheckCount);	
				}
			}
		}
	}

	/// <summary>
	/// Vertical counterpart of AllCheckWidthExplosion. Fire equipment takes the place of ice
	/// equipment, both for breaking ice in five-runs and for the five-run item, which is a Meteo
	/// placed in the run's column.
	/// </summary>
	void AllCheckHeightExplosion(int CheckCount, POINT[] ExplosionCount, bool _IsItemCreate)
	{
		if (CheckCount >= 3)
		{
			for (int i = 0; i < CheckCount; i++)
			{
				if (enum_G5_Block.eG5_Block_None == m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock)
				{
					continue;
				}

				if(CheckItem(ExplosionCount[i].m_Height, ExplosionCount[i].m_Width) && ST<G5_Item_Manager>.inst().m_IsItemExplosion)
				{
					UseItem(ExplosionCount[i].m_Height, ExplosionCount[i].m_Width, 
					        m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock, false);
					m_BoardExplosion.AddItemExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
				}
				else
				{
					if (CheckIce((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width))
					{
						m_BoardExplosion.AddIceExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (byte)(int)m_Board[(byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width].m_eBlock);
						if (CheckCount == 4 && m_ItemManager.m_IsLightningEquip)
						{
							m_BoardExplosion.AddExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
							m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].IceExplosion();
						}
						else if (CheckCount >= 5)
						{
							if(m_ItemManager.m_IsFireEquip || m_ItemManager.m_IsLightningEquip)
							{
								m_BoardExplosion.AddExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
								m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].IceExplosion();
							}
						}
					}
					else
					{
						m_BoardExplosion.AddExplosionList((byte)ExplosionCount[i].m_Height, (byte)ExplosionCount[i].m_Width, (int)m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].m_eBlock);
					}
					
					m_Board[ExplosionCount[i].m_Height, ExplosionCount[i].m_Width].Explosion();
				}
			}
		}
		
		if(_IsItemCreate)
		{
			if (CheckCount >= 5 && m_ItemManager.m_IsFireEquip)
			{
				byte gridx = 0;
				byte gridy = 0;
				gridx = (byte)ExplosionCount[0].m_Width;
				// Passing gridx as both column bounds fixes the column; GetFindItemSlot fills in
				// gridy.
				if(GetFindItemSlot(gridx, (byte)ExplosionCount[0].m_Height, gridx, (byte)ExplosionCount[4].m_Height, ref gridx, ref gridy))
				{
					m_BoardExplosion.AddMakeItemList(gridy, gridx, (int)enum_G5_Block.eG5_Block_Meteo, ExplosionCount, CheckCount);
				}
			}
			else if (CheckCount >= 4 && m_ItemManager.m_IsLightningEquip)
			{
				byte gridx = 0;
				byte gridy = 0;
				gridx = (byte)ExplosionCount[0].m_Width;
				if(GetFindItemSlot(gridx, (byte)ExplosionCount[0].m_Height, gridx, (byte)ExplosionCount[3].m_Height, ref gridx, ref gridy))
				{
					m_BoardExplosion.AddMakeItemList(gridy, gridx, (int)enum_G5_Block.eG5_Block_ThunderBolt, ExplosionCount, CheckCount);
				}
			}
		}
	}

	/// <summary>
	/// Resolves the recorded swap. If either swapped cell is an item, ItemSwapExplosion is tried
	/// first, and on success the turn ends there. Otherwise the runs through both swapped cells are
	/// checked with Explosion, writing to m_BoardExplosion, or to m_CheckBoardExplosion in check
	/// mode. In real mode a turn that exploded nothing fails. A successful one may open a guide,
	/// clears the swap record, updates boards and stamps the combo time.
	/// </summary>
	public enum_G5_Explosion_Code BoardExplosion(bool IsOnlyCheck)
	{
		// m_bIs is false when no swap was recorded or the record has been cleared.
		if (!m_BoardSwap.m_bIs)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}

		if (!G5_Define.G5_BOARD_POS(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth))
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}

		byte hieght = m_BoardSwap.m_bPosHeight;
		byte width = m_BoardSwap.m_bPosWidth;
		byte tempHeight = GetSwapPosHeight(hieght, m_BoardSwap.m_eDirection);		
		byte tempWidth = GetSwapPosWidth(width, m_BoardSwap.m_eDirection);

		// An edge move that clamped to the same cell cannot explode anything.
		if (hieght == tempHeight && width == tempWidth)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}

		if (enum_G5_Block.eG5_Block_None == m_Board[hieght, width].m_eBlock)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}

		if (enum_G5_Block.eG5_Block_None == m_Board[tempHeight, tempWidth].m_eBlock)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}

		if (CheckItem(hieght, width) || CheckItem(tempHeight, tempWidth))
		{
			// When the item swap does not apply, the normal run check below still runs.
			if(ItemSwapExplosion(IsOnlyCheck))
			{
				if(!IsOnlyCheck)
				{
					m_BoardSwap.Init();
					m_BoardSwapTarget.Init();
				}
				// A real item swap counts toward the combo before the time stamp is updated, so
				// UpdateComboCount measures the gap since the previous success.
				if(m_ItemManager.m_IsComboBonus && !IsOnlyCheck)
				{
					DoComboBonus();
					m_ComboTimeOld = Time.time;
					CheckBoard();	
				}
				return enum_G5_Explosion_Code.eG5_Explosion_Success;
			}
		}
		
		// Only the list for the current mode is emptied, so a check leaves the real results of the
		// last turn intact.
		if(!IsOnlyCheck)
		{
			m_BoardExplosion.InitExplosionList();
		}
		else
		{
			m_CheckBoardExplosion.InitExplosionList();
		}
		
		Explosion(hieght, width, IsOnlyCheck);
		Explosion(tempHeight, tempWidth, IsOnlyCheck);
		
		if(!IsOnlyCheck && m_ItemManager.m_IsComboBonus)
		{
			DoComboBonus();
		}

		if(!IsOnlyCheck)
		{
			// The turn counts if anything went into the explosion, ice or item lists.
			if (m_BoardExplosion.GetExplosionSize() == 0 &&
			    m_BoardExplosion.GetCountOfIceExplosion() == 0 &&
			    m_BoardExplosion.GetCountOfItemExplosion() == 0)
			{
				return enum_G5_Explosion_Code.eG5_Explosion_Fail;
			}

			List<GameObject>  blockList = new List<GameObject>();

			bool bHasNormalBomb = false;
			// An exploded eG5_Block_Normal block is what opens the BOMB_USE2 guide; pushing the
			// guide needs m_pCommandList.
			for(byte i=0; i<m_BoardExplosion.GetExplosionSize(); ++i)
			{
				if((int)m_BoardExplosion.GetExplosionList()[i].m_eBlock == (int)enum_G5_Block.eG5_Block_Normal)
					bHasNormalBomb = true;
			}
			if(bHasNormalBomb && ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.BOMB_USE2))
			{
				blockList.Add(G5_GameUI.GetBtnItemParent().gameObject);		// Item Btn Parent
				m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.BOMB_USE2, blockList));	
			}

			m_BoardSwap.Init();
			m_BoardSwapTarget.Init();

			CheckBoard();
			// Stamped after DoComboBonus, so the next swap measures its gap from this one.
			m_ComboTimeOld = Time.time;
			return enum_G5_Explosion_Code.eG5_Explosion_Success;							
		}
		else if(m_CheckBoardExplosion.GetExplosionSize() == 0 && 
		        m_CheckBoardExplosion.GetCountOfIceExplosion() == 0 &&
		        m_CheckBoardExplosion.GetCountOfItemExplosion() == 0)
		{
			return enum_G5_Explosion_Code.eG5_Explosion_Fail;
		}
		
		return enum_G5_Explosion_Code.eG5_Explosion_Success;			
	}


	/// <summary>
	/// Advances the combo. When it reaches exactly m_BonusCrash_ComboCount, ComboBonus runs over
	/// the 5 by 5 area around the swap's start cell, clipped to the grid; if that finds no
	/// candidate, it runs again over the whole grid. The combo then restarts at 0. ComboBonus takes
	/// rows first and exclusive end bounds, hence the + 1. On an 8-row board, a swap at row 6
	/// covers rows 4 to 7.
	/// </summary>
	void DoComboBonus()
	{
		UpdateComboCount();
		SetComboCount(GlobalMyInfo.m_CurrentRank_InGame, m_CurrentComboCount);
		if (m_CurrentComboCount == m_BonusCrash_ComboCount)
		{
			int[] StartPos = new int[2];
			int[] EndPos = new int[2];
			StartPos[0] = m_BoardSwap.m_bPosHeight - 2;
			StartPos[1] = m_BoardSwap.m_bPosWidth - 2;
			EndPos[0] = m_BoardSwap.m_bPosHeight + 2;
			EndPos[1] = m_BoardSwap.m_bPosWidth + 2;
			
			// Rows 0 to 2 start the area at row 0, so the start never goes below zero.
			if (m_BoardSwap.m_bPosHeight <= 2)
			{
				StartPos[0] = 0;
			}
			
			if (m_BoardSwap.m_bPosHeight + 2 >= m_MapHeight)
			{
				EndPos[0] = m_MapHeight - 1;
			}
			
			if (m_BoardSwap.m_bPosWidth <= 2)
			{
				StartPos[1] = 0;
			}
			
			if (m_BoardSwap.m_bPosWidth + 2 >= m_MapWidth)
			{
				EndPos[1] = m_MapWidth - 1;
			}

			if(ComboBonus(StartPos[0], StartPos[1], EndPos[0] + 1, EndPos[1] + 1) == 0)
			{
				ComboBonus(0, 0, m_MapHeight, m_MapWidth);
			}
			
			m_CurrentComboCount = 0;
		}
	}
	
	/// <summary>
	/// Checks the horizontal run and then the vertical run through one cell. Both use
	/// m_ExplosionCount2 as scratch.
	/// </summary>
	void Explosion(byte _bPosHeight, byte _bPosWidth, bool OnlyCheck)
	{
		CheckWidthExplosion(_bPosHeight, _bPosWidth, OnlyCheck);
		CheckHeightExplosion(_bPosHeight, _bPosWidth, OnlyCheck);
	}
	
	/// <summary>
	/// Collects the cell and its same-kind neighbours to the right, then to the left, into
	/// m_ExplosionCount2. A walk stops at a different block or, with item explosion off, at an
	/// item. With three or more cells, real mode records and explodes them as
	/// AllCheckWidthExplosion does, except that iced cells that do not qualify for breaking join
	/// the ice list alone. Check mode only sorts them into m_CheckBoardExplosion. Returns whether a
	/// run of three or more was found.
	/// </summary>
	bool CheckWidthExplosion(byte _bPosHeight, byte _bPosWidth, bool OnlyCheck)//블록교체후 폭팔 체크
	{
		if (!G5_Define.G5_BOARD_POS(_bPosHeight, _bPosWidth))
		{
			return false;
		}

		byte bTempCurrentCount = 0;
		m_ExplosionCount2[bTempCurrentCount].m_Width = _bPosWidth;
		m_ExplosionCount2[bTempCurrentCount].m_Height = _bPosHeight;
		// For example, a swapped cell at column 3 with equal blocks at 4, 5 and 2 gives entries 3,
		// 4, 5, 2 and a count of 4.
		bTempCurrentCount++;

		for (int i = _bPosWidth + 1; i < m_MapWidth; i++)
		{
			if (!G5_Define.G5_BOARD_POS(_bPosHeight, i))
			{
				break;
			}

			if(CheckItem(_bPosHeight, i) && !(m_ItemManager.m_IsItemExplosion))
			{
				break;
			}

			if (m_Board[_bPosHeight, _bPosWidth].m_eBlock == m_Board[_bPosHeight, i].m_eBlock)
			{
				m_ExplosionCount2[bTempCurrentCount].m_Width = (byte)i;
				m_ExplosionCount2[bTempCurrentCount].m_Height = _bPosHeight;
				bTempCurrentCount++;
				continue;
			}
			break;
		}

		for (int i = (int)(_bPosWidth - 1); i >= 0; i--)
		{
			if (!G5_Define.G5_BOARD_POS(_bPosHeight, i))
			{
				break;
			}		
			
			if(CheckItem(_bPosHeight, i) && !(m_ItemManager.m_IsItemExplosion))
			{
				break;
			}
			
			if (m_Board[_bPosHeight, _bPosWidth].m_eBlock == m_Board[_bPosHeight, i].m_eBlock)
			{
				m_ExplosionCount2[bTempCurrentCount].m_Width = (byte)i;
				m_ExplosionCount2[bTempCurrentCount].m_Height = _bPosHeight;
				bTempCurrentCount++;
				continue;
			}
			break;
		}

		if (bTempCurrentCount >= 3)
		{
			for (byte i = 0; i < bTempCurrentCount; i++)
			{
				POINT p = m_ExplosionCount2[i];
				if(!OnlyCheck)
				{
					if(CheckItem(_bPosHeight, p.m_Width) && m_ItemManager.m_IsItemExplosion)
					{
						UseItem(_bPosHeight, p.m_Width, 
					        m_Board[_bPosHeight, p.m_Width].m_eBlock, OnlyCheck);
						m_BoardExplosion.AddItemExplosionList( _bPosHeight,  (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
					}
					else
					{
						if (CheckIce((byte)_bPosHeight, (byte)p.m_Width))
						{
							if (bTempCurrentCount == 4 && m_ItemManager.m_IsLightningEquip)
							{
								m_BoardExplosion.AddExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
								m_Board[_bPosHeight, p.m_Width].IceExplosion();
							}
							else if (bTempCurrentCount >= 5 )
							{
								if(m_ItemManager.m_IsIceEquip || m_ItemManager.m_IsLightningEquip)
								{
									m_BoardExplosion.AddExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
									m_Board[_bPosHeight, p.m_Width].IceExplosion();
								}
								else
								{
									m_BoardExplosion.AddIceExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
								}
							}
							else
							{
								m_BoardExplosion.AddIceExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
							}
						}
						else
						{
							m_BoardExplosion.AddExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
						}
						// Explosion runs for every cell not fired as an item, whether or not its
						// ice broke.
						m_Board[_bPosHeight, p.m_Width].Explosion();
					}
				}
				else
				{
				    if(CheckItem(_bPosHeight, p.m_Width) && m_ItemManager.m_IsItemExplosion)
					{
						m_CheckBoardExplosion.AddItemExplosionList( _bPosHeight,  (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
					}
					else if(CheckIce((byte)_bPosHeight, (byte)p.m_Width))
					{
						m_CheckBoardExplosion.AddIceExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);

					}
					else
					{
						m_CheckBoardExplosion.AddExplosionList(_bPosHeight, (byte)p.m_Width, (int)m_Board[_bPosHeight, p.m_Width].m_eBlock);
					}
				}
			}

			if(!OnlyCheck)
			{
				if (bTempCurrentCount >= 5 && m_ItemManager.m_IsIceEquip)
				{
					// The special item is queued at this cell only if the cell itself is in the
					// explosion list, once per matching list entry.
					foreach( G5_BoardPosition p in m_BoardExplosion.GetExplosionList())
					{
						if(_bPosHeight == p.m_bPosHeight && _bPosWidth == p.m_bPosWidth)
						{
							m_BoardExplosion.AddMakeItemList(_bPosHeight, _bPosWidth, (int)enum_G5_Block.eG5_Block_Blizzard, m_ExplosionCount2, bTempCurrentCount);	
						}
						
					}
				}
				else if (bTempCurrentCount >= 4 && m_ItemManager.m_IsLightningEquip)
				{
					foreach( G5_BoardPosition p in m_BoardExplosion.GetExplosionList())
					{
						if(_bPosHeight == p.m_bPosHeight && _bPosWidth == p.m_bPosWidth)
						{
							m_BoardExplosion.AddMakeItemList(_bPosHeight, _bPosWidth, (int)enum_G5_Block.eG5_Block_ThunderBolt, m_ExplosionCount2, bTempCurrentCount);	
						}	
					}
				}
				// With m_IsUseItem_BySwap set, the item among the swapped cells is also fired, the
				// start cell taking precedence. A notice is sent each time this path runs.
				if(m_ItemManager.m_IsUseItem_BySwap)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("m_ItemManager.m_IsUseItem_BySwap");
					if(CheckItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth))
					{
						UseItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, 
					        m_Board[m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth].m_eBlock, OnlyCheck);
					}
					else if(CheckItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth))
					{
						UseItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, 
						        m_Board[m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth].m_eBlock, OnlyCheck);
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Vertical counterpart of CheckWidthExplosion. Fire equipment replaces ice equipment for
	/// breaking iced cells in five-runs, and the five-run item is a Meteo instead of a Blizzard.
	/// </summary>
	bool CheckHeightExplosion(byte _bPosHeight, byte _bPosWidth, bool OnlyCheck)
	{
	    //블록교체후 폭팔 체크
		if (!G5_Define.G5_BOARD_POS(_bPosHeight, _bPosWidth))
		{
			return false;
		}

		byte bTempCurrentCount = 0;
		m_ExplosionCount2[bTempCurrentCount].m_Width = _bPosWidth;
		m_ExplosionCount2[bTempCurrentCount].m_Height = _bPosHeight;
		bTempCurrentCount++;

		for (int i = _bPosHeight + 1; i < m_MapHeight; i++)
		{
			if (!G5_Define.G5_BOARD_POS(i,_bPosWidth))
			{
				break;
			}
			
			if(CheckItem(i, _bPosWidth) && !(m_ItemManager.m_IsItemExplosion))
			{
				break;
			}

			if (m_Board[_bPosHeight, _bPosWidth].m_eBlock == m_Board[i,_bPosWidth].m_eBlock)
			{
				m_ExplosionCount2[bTempCurrentCount].m_Width = _bPosWidth;
				m_ExplosionCount2[bTempCurrentCount].m_Height = (byte)i;
				bTempCurrentCount++;
				continue;
			}
			break;
		}

		for (int i = (int)(_bPosHeight - 1); i >= 0; i--)
		{
			if (!G5_Define.G5_BOARD_POS(i,_bPosWidth))
			{
				break;
			}
			
			if(CheckItem(i, _bPosWidth) && !(m_ItemManager.m_IsItemExplosion))
			{
				break;
			}

			if (m_Board[_bPosHeight, _bPosWidth].m_eBlock == m_Board[i,_bPosWidth].m_eBlock)
			{
				m_ExplosionCount2[bTempCurrentCount].m_Width = _bPosWidth;
				m_ExplosionCount2[bTempCurrentCount].m_Height = (byte)i;
				bTempCurrentCount++;
				continue;
			}
			break;
		}

		if (bTempCurrentCount >= 3)
		{
			for (byte i = 0; i < bTempCurrentCount; i++)
			{
				POINT p = m_ExplosionCount2[i];
				if(!OnlyCheck)
				{
					if(CheckItem(p.m_Height, _bPosWidth) && m_ItemManager.m_IsItemExplosion)
					{
						UseItem(p.m_Height, _bPosWidth, 
					        m_Board[p.m_Height, _bPosWidth].m_eBlock, OnlyCheck);
						m_BoardExplosion.AddItemExplosionList( (byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
					}
					else
					{
						if (CheckIce((byte)p.m_Height, (byte)_bPosWidth))
						{
							if (bTempCurrentCount == 4 && m_ItemManager.m_IsLightningEquip)
							{
								m_BoardExplosion.AddExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
								m_Board[p.m_Height, _bPosWidth].IceExplosion();
							}
							else if (bTempCurrentCount >= 5 )
							{
								if(m_ItemManager.m_IsFireEquip|| m_ItemManager.m_IsLightningEquip)
								{
									m_BoardExplosion.AddExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
									m_Board[p.m_Height,  _bPosWidth].IceExplosion();
								}
								else 
								{
									m_BoardExplosion.AddIceExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
								}
							}
							else
							{
								m_BoardExplosion.AddIceExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
							}
						}
						else
						{
							m_BoardExplosion.AddExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
						}
						m_Board[p.m_Height,_bPosWidth].Explosion();
					}
				}
				else
				{
				    if(CheckItem(p.m_Height, _bPosWidth) && m_ItemManager.m_IsItemExplosion)
					{
					    m_CheckBoardExplosion.AddItemExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);
					}
					else if(CheckIce((byte)p.m_Height, _bPosWidth))
					{
						m_CheckBoardExplosion.AddIceExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height, _bPosWidth].m_eBlock);

					}
					else
					{
						m_CheckBoardExplosion.AddExplosionList((byte)p.m_Height, _bPosWidth, (int)m_Board[p.m_Height,_bPosWidth].m_eBlock);
					}
				}
			}

			if(!OnlyCheck)
			{
				if (bTempCurrentCount >= 5 && m_ItemManager.m_IsFireEquip)
				{
					foreach( G5_BoardPosition p in m_BoardExplosion.GetExplosionList())
					{
						if(_bPosHeight == p.m_bPosHeight && _bPosWidth == p.m_bPosWidth)
						{
							m_BoardExplosion.AddMakeItemList(_bPosHeight, _bPosWidth, (int)enum_G5_Block.eG5_Block_Meteo, m_ExplosionCount2, bTempCurrentCount);	
						}
						
					}
				}
				else if (bTempCurrentCount >= 4 && m_ItemManager.m_IsLightningEquip)
				{
					foreach( G5_BoardPosition p in m_BoardExplosion.GetExplosionList())
					{
						if(_bPosHeight == p.m_bPosHeight && _bPosWidth == p.m_bPosWidth)
						{
							m_BoardExplosion.AddMakeItemList(_bPosHeight, _bPosWidth, (int)enum_G5_Block.eG5_Block_ThunderBolt, m_ExplosionCount2, bTempCurrentCount);	
						}	
					}
				}
				if(m_ItemManager.m_IsUseItem_BySwap)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("m_ItemManager.m_IsUseItem_BySwap");
					if(CheckItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth))
					{
						UseItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, 
					        m_Board[m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth].m_eBlock, OnlyCheck);
					}
					else if(CheckItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth))
					{
						UseItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, 
						        m_Board[m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth].m_eBlock, OnlyCheck);
					}
				}
			}
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Applies this turn's explosions to the bottom boards. A cell whose ice broke has its board
	/// set to Clear in one step, unless it is still iced and is a source cell of a newly made item.
	/// A cell that exploded without ice steps down one grade: Titanium to Iron, Iron to Normal,
	/// Normal to Clear. The board objects touched are grouped by the grade they had, to open
	/// first-use guides. The dungeon clear meter is recomputed after each ice break and each Normal
	/// board cleared.
	/// </summary>
	private void CheckBoard()
	{
		bool isItemcollected = false;
		List<GameObject>  BoardList = new List<GameObject>();
		List<GameObject>  ThreeList = new List<GameObject>();
		List<GameObject>  TwoList = new List<GameObject>();
		for (byte i = 0; i < m_MapHeight; i++)
		{
			for (byte j = 0; j < m_MapWidth; j++)
			{
				isItemcollected = false;
				// Only iced cells are looked up among the source cells of made items.
				if(CheckIce(i,j))
				{
					foreach(G5_BoardItemPosition P in m_BoardExplosion.GetMakeItemList()) 
					{
						foreach(POINT p in P.M_CollectedList)
						{
							if(p.m_Height == i && p.m_Width == j)
							{
								isItemcollected = true;
							}
						}
					}
				}
				if (m_Board[i, j].m_bIceExplosion && !isItemcollected )
				{
					switch(m_Board[i,j].m_eBoard)
					{
					case enum_G5_Board.eG5_Board_Titanium:
						TwoList.Add(G5_BlockMgr.GetBoard(j, i));
						break;
					case enum_G5_Board.eG5_Board_Iron:
						ThreeList.Add(G5_BlockMgr.GetBoard(j, i));
						break;
					case enum_G5_Board.eG5_Board_Normal:
						BoardList.Add(G5_BlockMgr.GetBoard(j, i));
						break;
					}
					// An ice break sets any grade straight to Clear, unlike the one-step downgrade
					// below.
					m_Board[i, j].m_eBoard = enum_G5_Board.eG5_Board_Clear;
					CalculationClearMeter_DG();
					G5_GameUI.SetPresentMeter_DG((uint)G5_BlockMgr.m_GameLib.m_ClearMeter_DG);
				}
				
				if (m_Board[i, j].m_bExplosion && !CheckIce(i, j) )
				{
					switch(m_Board[i,j].m_eBoard)
					{
					case enum_G5_Board.eG5_Board_Normal:
						m_Board[i, j].m_eBoard = enum_G5_Board.eG5_Board_Clear;
						BoardList.Add(G5_BlockMgr.GetBoard(j, i));
						G5_BlockMgr.m_GameLib.CalculationClearMeter_DG();
						G5_GameUI.SetPresentMeter_DG((uint)G5_BlockMgr.m_GameLib.m_ClearMeter_DG);
						break;
					case enum_G5_Board.eG5_Board_Iron:
						m_Board[i, j].m_eBoard = enum_G5_Board.eG5_Board_Normal;
						ThreeList.Add(G5_BlockMgr.GetBoard(j, i));
						break;
					case enum_G5_Board.eG5_Board_Titanium:
						m_Board[i, j].m_eBoard = enum_G5_Board.eG5_Board_Iron;
						TwoList.Add(G5_BlockMgr.GetBoard(j, i));
						break;
					default:
						break;
					}
				}
				// 얼음블록 버스트 시.
				if(m_Board[i, j].m_bExplosion && CheckIce(i, j))
				{
					// An exploding cell that is still iced opens the CHAIN_USE guide for its layer
					// object. The list always has one entry at this point.
					List<GameObject> blockList = new List<GameObject>();
					blockList.Add(G5_BlockMgr.GetLayer(j, i));
					if(blockList.Count > 0 && ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.CHAIN_USE))
					{
						m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.CHAIN_USE, blockList));	
					}
				}
			}
		}
		
		// Guides open once per call, after all cells were visited, and each needs m_pCommandList.
		if(BoardList.Count > 0 && ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.BASIC_CONTROL))
		{
			m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.BASIC_CONTROL, BoardList));	
		}
		
		if(ThreeList.Count > 0 && ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.DOUBLEBOARD_USE))
		{
			m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.DOUBLEBOARD_USE, ThreeList));	
		}
		if(TwoList.Count > 0 && ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.TRIPLEBOARD_USE))
		{
			m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.TRIPLEBOARD_USE, TwoList));	
		}
	}
    
	/// <summary>
	/// A position is useful when it is inside the map and holds a block or a board. A cell with a
	/// board but no block still counts.
	/// </summary>
	bool  CheckUsefulness(int Height, int Width)
	{
		if (Height <= -1)
		{
			return false;
		}

		if (Width <= -1)
		{
			return false;
		}

		if (Height >= m_MapHeight)
		{
			return false;
		}

		if (Width >= m_MapWidth)
		{
			return false;
		}

		if (enum_G5_Block.eG5_Block_None == m_Board[Height, Width].m_eBlock &&
		    enum_G5_Board.eG5_Board_None == m_Board[Height, Width].m_eBoard)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same test on a board object; null is not useful.
	/// </summary>
	bool CheckUsefulness(ref G5_Board CheckBoard)
	{
		if (null == CheckBoard)
		{
			return false;
		}
		
		if (enum_G5_Block.eG5_Block_None == CheckBoard.m_eBlock &&
		    enum_G5_Board.eG5_Board_None == CheckBoard.m_eBoard)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// This accessor and those after it forward to m_BoardExplosion, or to m_CheckBoardExplosion
	/// for the check variants.
	/// </summary>
	int GetCountOfExplosion()
	{
		return m_BoardExplosion.GetCountOfExplosion();
	}

	int GetCountOfRegen()
	{
		return m_BoardExplosion.GetCountOfRegen();
	}

	int GetCountOfCheckExplosion()
	{
		return m_CheckBoardExplosion.GetCountOfExplosion();
	}

	public List<G5_BoardPosition> GetCheckExplosionList()
	{
		return m_CheckBoardExplosion.GetExplosionList();
	}

	public List<G5_BoardPosition> GetExplosionList()
	{
		return m_BoardExplosion.GetExplosionList();
	}

	public int GetExplosionListCount()
	{
		return m_BoardExplosion.GetCountOfExplosion();
	}

    public List<G5_BoardPosition> GetComboBonus_ExplosionList()
	{
		return m_BoardExplosion.GetComboBonus_ExplosionList();
	}
	
	public int GetComboBonus_ExplosionListCount()
	{
		return m_BoardExplosion.GetCountOfComboBouns_Explosion();
	}

	public List<G5_BoardPosition>  GetIceExplosionList()
	{
		return m_BoardExplosion.GetIceExplosionList();
	}

	public int GetIceExplosionListCount()
	{
		return m_BoardExplosion.GetCountOfIceExplosion();
	}
	
	public List<G5_BoardPosition>  GetComboBonus_IceExplosionList()
	{
		return m_BoardExplosion.GetComboBonus_IceExplosionList();
	}
	
	public int GetComboBonus_IceExplosionListCount()
	{
		return m_BoardExplosion.GetCountOfComboBouns_IceExplosion();
	}
	
	public List<G5_BoardPosition> GetRegenList()
	{
		return m_BoardExplosion.GetRegenList();
	}

	public List<G5_BoardItemPosition> GetMakeItemList()
	{
		return m_BoardExplosion.GetMakeItemList();
	}

	/// <summary>
	/// Undoes the recorded swap by replaying it, since Swap exchanges the two cells either way
	/// round, then clears the record. Returns false when nothing was recorded or Swap now refuses,
	/// for example because one cell became empty; the record is then kept.
	/// </summary>
	public bool BoardRollBack()
	{
		if (!m_BoardSwap.m_bIs)
		{
			return false;
		}

		if (!Swap(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, m_BoardSwap.m_eDirection))
		{
			return false;
		}

		m_BoardSwap.Init();
		m_BoardSwapTarget.Init();

		return true;
	}

	/// <summary>
	/// Starting below row _y in column _x, follows the column downward and returns the lowest row a
	/// block could fall to. Board-less rows are stepped over, and an ice layer or an occupied cell
	/// stops the search. From row 2, with rows 3 and 5 empty, row 4 without a board and row 6
	/// occupied, the result is 5. With nothing reachable it returns _y. The bound is
	/// G5_Global.m_TotalCountHeight.
	/// </summary>
	public int GetNoneBlockIndex_UntilMaxHeight(int _x, int _y)
	{
		int index = _y;
		for(int i=_y+1; i<G5_Global.m_TotalCountHeight; ++i)
		{
			G5_Board pCheckBoard = m_Board[i, _x];
			if(enum_G5_Board.eG5_Board_None == pCheckBoard.m_eBoard)
			{
				continue;
			}
			if(enum_G5_Layer.eG5_Layer_Ice == pCheckBoard.m_eLayer)
			{
				break;
			}
			if(enum_G5_Block.eG5_Block_None != pCheckBoard.m_eBlock)
			{
				break;
			}

			index = i;
		}

		return index;
	}

	/// <summary>
	/// Ends a turn in three phases. Exploded cells are cleared and their columns remembered: a
	/// broken ice cell is emptied and loses its ice, a cell still iced only loses the ice layer and
	/// keeps its block, and others are emptied. Queued special items are placed next. Each
	/// remembered column is then compacted downward, and each move is added to _pList. Finally
	/// every empty cell with no ice at or above it gets a regen entry for BoardRegen.
	/// </summary>
	public void BoardDrop(ref List<G5_Block_HD> _pList, int Grade)
	{
		//관계된 블럭 검색
		List<byte> _DropWidth = new List<byte>();

		for (byte i = 0; i < m_MapHeight; i++)
		{
			for (byte j = 0; j < m_MapWidth; j++)
			{
				G5_Board pCheckBoard = m_Board[i,j];
				
				if(!pCheckBoard.m_bExplosion)
				{
					continue;
				}
				
				// Adds each column once, however many of its cells exploded.
				bool isExist = false;
				for(int k = 0; k<_DropWidth.Count; ++k)
				{
					if(_DropWidth[k] == j)
					{
						isExist = true;
					}
				}
				if(!isExist)
				{
					_DropWidth.Add(j);			
				}
				
				if( pCheckBoard.m_bIceExplosion )
				{
					pCheckBoard.m_eLayer = enum_G5_Layer.eG5_Layer_None;
					pCheckBoard.Empty();
				}
				else if(CheckIce(i, j))
				{
					pCheckBoard.m_eLayer = enum_G5_Layer.eG5_Layer_None;
				}
				else
				{
					pCheckBoard.Empty();
				}

				pCheckBoard.m_bExplosion = false;
				pCheckBoard.m_bIceExplosion = false;
			}
		}
		// Runs between clearing and gravity, so new items go into the cleared cells and then fall
		// like other blocks.
		SetItemBoard();

		for(byte i=0; i<_DropWidth.Count; ++i)
		{
			byte tempWidth = _DropWidth[i];
			// Bottom-up: each empty or uninstalled cell takes the nearest block above it. A column
			// holding A, B, empty, empty from the top ends as empty, empty, A, B, and rows 0 and 1
			// are left for regen.
			for (int j = m_MapHeight - 1; j >= 0; j--)
			{
				G5_Board pEmptyBoard = m_Board[j, tempWidth];
				if(pEmptyBoard.m_bEmpty || enum_G5_Install.eG5_Install_None == pEmptyBoard.m_eInstall)
				{
					for (int k = j; k >= 0; k--)
					{
						G5_Board pTargetBoard = m_Board[k, tempWidth];
						// An iced cell holds everything above it in place.
						if (CheckIce((byte)k, tempWidth))
						{
							break;
						}
						
						if (!pTargetBoard.m_bEmpty && enum_G5_Block.eG5_Block_None != pTargetBoard.m_eBlock)
						{
							// An uninstalled cell that receives a block becomes installable.
							if(enum_G5_Install.eG5_Install_None == pEmptyBoard.m_eInstall)
							{
								pEmptyBoard.m_eInstall = enum_G5_Install.eG5_Install_Possible;
							}
							
							pEmptyBoard.m_eBlock = pTargetBoard.m_eBlock;
							pEmptyBoard.m_eLayer = pTargetBoard.m_eLayer;
							pEmptyBoard.ClearExplosion();
							pEmptyBoard.ClearEmpty();
							
							G5_Board pSwap = pTargetBoard;
							G5_Board pSwap2 = pEmptyBoard;
							pSwap2.Set(pSwap);
							pSwap.m_eBlock = enum_G5_Block.eG5_Block_None;
							
							
							G5_IPos sPos = new G5_IPos();
							G5_IPos dPos = new G5_IPos();
							sPos.SetIndex(new POINT(tempWidth, k));
							dPos.SetIndex(new POINT(tempWidth, j));
							
							// Records the fall from (column, row k) to (column, row j) for the
							// caller's move list.
							_pList.Add(new G5_Block_HD(sPos, dPos, dPos.Index, pEmptyBoard.m_eBlock, false));							
							
							pTargetBoard.Empty();
							break;
						}
						
						// Nothing is left above, so the target stays empty and waits for regen.
						if(0 == k)
						{
							pEmptyBoard.Empty();
						}
					}
				}
			}
		}

		m_BoardExplosion.InitRegenList();
		for (byte i = 0; i < m_MapHeight; i++)
		{
			for (byte j = 0; j < m_MapWidth; j++)
			{
				G5_Board pCheckBoard = m_Board[i,j];

				if (!pCheckBoard.m_bEmpty)
				{
					continue;
				}

				bool bCheckIce = false;
				// Ice anywhere from this row up to the top keeps the cell from regenerating.
				for(int k = i; k >= 0; k--)
				{
					if(CheckIce((byte)k, j))
					{
						bCheckIce = true;
					}
				}
				
				if(bCheckIce)
				{
					continue;
				}

				// A grade of -1 becomes 1 here; BoardDropByMix uses 0 instead.
				if(-1 == Grade)
				{
					Grade = 1;
				}
				// With debugging on, queued values are used first and random ones afterwards.
				if(Util.IsDebugStatic)
				{
					if(0 != this.m_Debug_RegenQ.Count)
					{
						int tNewBlock = 0;
						tNewBlock = m_Debug_RegenQ.Dequeue();
						m_BoardExplosion.AddRegenList(i, j, tNewBlock);
					}
					else 
					{
						m_BoardExplosion.AddRegenList(i, j, MakeRegenBlock(Grade));
					}
				}
				else
				{
					m_BoardExplosion.AddRegenList(i, j, MakeRegenBlock(Grade));
				}
			}
		}
		
		if(Util.IsDebugStatic)
		{
			this.m_Debug_RegenQ.Clear();
		}
	}
	
	
	/// <summary>
	/// Same clearing, item placement, gravity and regen as BoardDrop, without building a move list.
	/// The debug switch comes from the Util instance instead of the static flag.
	/// </summary>
	public void BoardDrop2(int Grade)
	{
		//관계된 블럭 검색
		List<byte> _DropWidth = new List<byte>();
		
		_DropWidth.Clear();
		
		for (byte i = 0; i < m_MapHeight; i++)
		{
			for (byte j = 0; j < m_MapWidth; j++)
			{
				if (m_Board[i, j].m_bExplosion)
				{
					bool isExist = false;
					for(int k = 0; k<_DropWidth.Count; ++k)
					{
						if(_DropWidth[k] == j)
						{
							isExist = true;
						}
					}
					if(!isExist)
					{
						_DropWidth.Add(j);			
					}

					if( m_Board[i, j].m_bIceExplosion )
					{
						m_Board[i, j].m_eLayer = enum_G5_Layer.eG5_Layer_None;
						m_Board[i, j].Empty();
					}
					else if(CheckIce(i, j))
					{
						m_Board[i, j].m_eLayer = enum_G5_Layer.eG5_Layer_None;
					}
					else
					{
						m_Board[i, j].Empty();
					}
					
					m_Board[i, j].m_bExplosion = false;
					m_Board[i, j].m_bIceExplosion = false;
				}
			}
		}
		
		SetItemBoard();

		for(int i=0; i<_DropWidth.Count; ++i)
		{	
            for (int j = m_MapHeight - 1; j >= 0; j--)
            {
                if (m_Board[j, _DropWidth[i]].m_bEmpty || (enum_G5_Install.eG5_Install_None == m_Board[j, _DropWidth[i]].m_eInstall))
                {
                    for (int k = j; k >= 0; k--)
                    {
						if (CheckIce((byte)k, _DropWidth[i]))
						{
							break;
						}
                        if (!m_Board[k, _DropWidth[i]].m_bEmpty && enum_G5_Block.eG5_Block_None != m_Board[k, _DropWidth[i]].m_eBlock)
                        {
							
							if(enum_G5_Install.eG5_Install_None == m_Board[j, _DropWidth[i]].m_eInstall)
							{
								m_Board[j, _DropWidth[i]].m_eInstall = enum_G5_Install.eG5_Install_Possible;
							}
							m_Board[j, _DropWidth[i]].m_eBlock = m_Board[k, _DropWidth[i]].m_eBlock;
							m_Board[j, _DropWidth[i]].m_eLayer = m_Board[k, _DropWidth[i]].m_eLayer;
							m_Board[j, _DropWidth[i]].ClearExplosion();
							m_Board[j, _DropWidth[i]].ClearEmpty();
                            m_Board[k, _DropWidth[i]].Empty();
                            break;
                        }
                        if (0 == k)
                        {
                            m_Board[j, _DropWidth[i]].Empty();
                        }
                    }
                }
            }
		}
		m_BoardExplosion.InitRegenList();
		

		for (byte i = 0; i < m_MapHeight; i++)
		{
			for (byte j = 0; j < m_MapWidth; j++)
			{
				if (m_Board[i, j].m_bEmpty)
				{
					bool bCheckIce = false;
					for(int k = i; k >= 0; k--)
					{
						if(CheckIce((byte)k, j))
						{
							bCheckIce = true;
						}
					}
					
					if(!bCheckIce)
					{
						if(-1 == Grade)
						{
							Grade = 1;
						}
						if(ST<Util>.inst().IsDebug)
						{
							if(0 != this.m_Debug_RegenQ.Count)
							{
								int tNewBlock = 0;
								tNewBlock = m_Debug_RegenQ.Dequeue();
								m_BoardExplosion.AddRegenList(i, j, tNewBlock);
							}
							else 
							{
								m_BoardExplosion.AddRegenList(i, j, MakeRegenBlock(Grade));
							}
						}
						else
						{
							m_BoardExplosion.AddRegenList(i, j, MakeRegenBlock(Grade));
						}
					}                    
				}
			} 
		}	
		
		if(ST<Util>.inst().IsDebug)
		{
			this.m_Debug_RegenQ.Clear();
		}
	}

	/// <summary>
	/// Gravity and regen for every column after a mix, without clearing exploded cells or placing
	/// items. A Grade of -1 becomes 0 here.
	/// </summary>
	public void BoardDropByMix(int Grade)
	{
        for (byte j = 0; j < m_MapWidth; j++)
        {
            for (int i = m_MapHeight - 1; i >= 0; i--)
            {
				if (m_Board[i, j].m_bEmpty || (enum_G5_Install.eG5_Install_None == m_Board[i, j].m_eInstall))
				{
					for (int k = i; k >= 0; k--)
					{
						if (CheckIce((byte)k, j))
						{
							break;
						}
						if (!m_Board[k, j].m_bEmpty && enum_G5_Block.eG5_Block_None != m_Board[k, j].m_eBlock)
						{
							if(enum_G5_Install.eG5_Install_None == m_Board[i, j].m_eInstall)
							{
								m_Board[i, j].m_eInstall = enum_G5_Install.eG5_Install_Possible;
							}
							m_Board[i, j].m_eBlock = m_Board[k, j].m_eBlock;
							m_Board[i, j].m_eLayer = m_Board[k, j].m_eLayer;
							m_Board[i,j].ClearExplosion();
							m_Board[i,j].ClearEmpty();
							m_Board[k, j].Empty();
							break;
						}
						if (0 == k)
						{
							m_Board[i, j].Empty();
						}
					}
				}
            }
		}

		m_BoardExplosion.InitRegenList();
        for (byte i = 0; i < m_MapHeight; i++)
        {
            for (byte j = 0; j < m_MapWidth; j++)
            {
                if (m_Board[i, j].m_bEmpty)
                {
					bool bCheckIce = false;
					for(int k = i; k >= 0; k--)
					{
						if(CheckIce((byte)k, j))
						{
							bCheckIce = true;
						}
					}
					
					if(!bCheckIce)
					{
						if(-1 == Grade)
						{
							Grade = 0;
						}
						m_BoardExplosion.AddRegenList(i, j, MakeRegenBlock(Grade));
					}
                }
            }
        }
	}

	/// <summary>
	/// Chooses the block for one regenerated cell. In dungeon mode a roll from 0 to 99 may first
	/// return one of three map items by cumulative probability. Otherwise the ordinary kinds on the
	/// board are counted and sorted from most to least common, and a random kind at or below a
	/// quota is taken. The last regen entries of the same pass then decide whether to repeat or
	/// avoid the previous block. Needs m_BlockSortCount above zero and m_TotalBoardCount from
	/// InitCount.
	/// </summary>
	int MakeRegenBlock(int Grad)
	{
        CountBox[] _tCountBox = new CountBox[(int)enum_G5_Block.eG5_Block_Max];
        int eblock = 0;
        int _regenCount = 0;
        int _old_Block = 0;  //이전 환경설정 블럭
        bool _is_equal = false;

		if(m_IsDungeonMode)
		{
			int percent = Random.Range(0,100);
			uint tMapCode = GlobalMyInfo.CurrentMapCode;
			uint[]	tTempRegenValue = new uint[3];
			uint[]	tTempRegenProb = new uint[3];
			
			for(int i=0; i<(int)3; ++i)
			{
				tTempRegenValue[i] = DataManager.GetMapData_DG(tMapCode).Regen_item[i].Regen_item_Code;
				tTempRegenProb[i]  = DataManager.GetMapData_DG(tMapCode).Regen_item[i].Regen_item_Probability;
			}
			{  //아이템이면 리젠
				// For example, with probabilities 5, 10 and 0, rolls 0 to 4 give the first item, 5
				// to 14 the second, and 15 to 99 fall through to ordinary blocks.
				uint min = 0;
				uint upper = tTempRegenProb[0];
				if( min <=percent && percent < upper)
				{		
					return (int)DataManager.GetGameItemData(tTempRegenValue[0]).ItemSort;
				}

				min = upper			 ;
				upper = upper +tTempRegenProb[1] ;
				if( min <=percent && percent < upper)
				{		
					return (int)DataManager.GetGameItemData(tTempRegenValue[1]).ItemSort;
				}

				min = upper			 ;
				upper = upper +tTempRegenProb[2] ;
				if( min <=percent && percent < upper)
				{		
					return (int)DataManager.GetGameItemData(tTempRegenValue[2]).ItemSort;
				}
			}
		}

		// After this loop, _old_Block is the block of the last regen entry, _is_equal tells
		// whether the last two entries match, and _regenCount is the list length.
		for (byte i = 0; i < m_BoardExplosion.GetRegenList().Count; i++)
		{
			//환경설정에 있는 블럭 // 다음블럭
			_old_Block = (int)m_BoardExplosion.GetRegenList()[i].m_eBlock;

			if( i > 0 )
			{
				if (m_BoardExplosion.GetRegenList()[i - 1] != null)
				{
					if (_old_Block == (int)m_BoardExplosion.GetRegenList()[i - 1].m_eBlock)
					{
						_is_equal = true;
					}
					else
					{
						_is_equal = false;
					}
				}
			}
			_regenCount++;
		}
		
		CountofBlock(m_BlockSortCount, _tCountBox);
		Sort(m_BlockSortCount, _tCountBox);
		
		bool _ready = false;
		int _count = 0;
		// The quota is 130 percent of an even share, truncated. For example, 60 boards and 5 kinds
		// give 12 + 3 = 15.
		_count = m_TotalBoardCount / m_BlockSortCount;
		float temp_Len = (float)_count *0.3f;
		_count += (int)temp_Len;
		
		// Counts are in descending order, so from the first kind at or under the quota every later
		// kind is too, and a random one of those is taken. If every kind is over the quota, any
		// kind may be taken.
		for (int i = 0; i < m_BlockSortCount; i++)
		{
			if (_tCountBox[i].Count <= _count)
			{
				int iBoxCount = (int)m_BlockSortCount - i;
				int iBoxNum = UnityEngine.Random.Range(0, iBoxCount);
				eblock = _tCountBox[iBoxNum + i].Block;
				_ready = true;
				break;
			}
		}
		
		if (!_ready)
		{
			eblock = _tCountBox[UnityEngine.Random.Range(0, m_BlockSortCount)].Block;
		}
		
		//생성 방식 변경 //같은 블럭 확률
		if (0 != _regenCount)
		{
			// When GetProbability reports 1, the previous block is repeated unless the last two
			// entries already match, in which case a different kind is sought. Otherwise a kind
			// different from the previous block is sought first.
			if (1 == m_BoardExplosion.GetProbability(Grad))
			{
				if (_is_equal)
				{
					if(_old_Block != eblock)
					{
						return eblock;
					}
					else
					{
						// Fallback: the most common kind that is under the quota and differs from
						// the previous block, else a random kind.
						for(int j = 0; j < m_BlockSortCount; j ++)
						{
							if(_tCountBox[j].Count <= _count && _tCountBox[j].Block != _old_Block)
							{
								return _tCountBox[j].Block;
							}
						}
						eblock = _tCountBox[UnityEngine.Random.Range(0, m_BlockSortCount)].Block ;
					}
				}
				else
				{
					return _old_Block ;
				}
			}
			else
			{
				if(_old_Block != eblock)
				{
					return eblock;
				}
				else
				{
					for(int j = 0; j < m_BlockSortCount; j ++)
					{
						if(_tCountBox[j].Count <= _count && _tCountBox[j].Block != _old_Block)
						{
							return _tCountBox[j].Block;
						}
					}
					eblock = _tCountBox[UnityEngine.Random.Range(0, m_BlockSortCount)].Block;
				}
			}
		}
		
		return eblock;
	}
	
	/// <summary>
	/// Resets the first BlockSortCount boxes to kinds 0 to BlockSortCount - 1 with zero counts,
	/// then counts the cells holding those kinds. Higher values are ignored.
	/// </summary>
	void CountofBlock(int BlockSortCount, CountBox[] _CountBox)
	{
		for (int i = 0; i < BlockSortCount; i++)
			{
			_CountBox[i].Block = i;
			_CountBox[i].Count = 0;
		}
		
		for (int i = 0; i < m_MapHeight; i++)
			{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if ((int)m_Board[i, j].m_eBlock >= BlockSortCount)
				{
					continue;
				}
				_CountBox[(int)m_Board[i, j].m_eBlock].Count++;
			}
		}
	}
	
	int CountofBlock(enum_G5_Block block)
	{
		int iCount = 0;
		
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if (m_Board[i, j].m_eBlock == block)
				{
					iCount++;
				}
			}
		}
		
		return iCount;
	}
	
	/// <summary>
	/// Exchange sort of the first MakeCount boxes into descending count, moving block and count
	/// together.
	/// </summary>
	void Sort(int MakeCount, CountBox[] Data)
	{
		int tempCount;
		int tempBlock;
		
		for (int i = 0; i < MakeCount; i++)
		{
			for (int j = i + 1; j < MakeCount; j++)
			{
				if (Data[j].Count > Data[i].Count)
				{
					tempCount = Data[i].Count;
					tempBlock = Data[i].Block;
					
					Data[i].Count = Data[j].Count;
					Data[i].Block = Data[j].Block;
					
					Data[j].Count = tempCount;
					Data[j].Block = tempBlock;
				}
			}
		}
	}

	/// <summary>
	/// Writes the regen list built by the last drop into the grid. The explosion and make-item
	/// lists are reset first, since the turn that filled them is over.
	/// </summary>
	public void BoardRegen()
	{
		m_BoardExplosion.ResetExplosionList();
		m_BoardExplosion.ResetMakeItemList();
		for (int i = 0; i < m_BoardExplosion.GetRegenList().Count; i++)
		{
			BoardRegenEachOther(
			    m_BoardExplosion.GetRegenList()[i].m_bPosHeight,
			    m_BoardExplosion.GetRegenList()[i].m_bPosWidth,
			    m_BoardExplosion.GetRegenList()[i].m_eBlock);
		}
	}
	
	/// <summary>
	/// Fills one cell with a regenerated block and marks it occupied, not exploding and
	/// installable. A position past the grid is logged and ignored.
	/// </summary>
	void BoardRegenEachOther(byte _Height, byte _Width, enum_G5_Block _Block)
	{
		if (_Height >= m_MapHeight || _Width >= m_MapWidth)
		{
			DebugMessageMgr.Log("ERROR ::  BoardRegenEachOther");
			return;
		}
		
		m_Board[_Height, _Width].m_eBlock = _Block;
		m_Board[_Height, _Width].ClearEmpty();
		m_Board[_Height, _Width].ClearExplosion();
		m_Board[_Height, _Width].m_eInstall = enum_G5_Install.eG5_Install_Possible;
		
	}

	/// <summary>
	/// Decides the bonus type for the current combo. Both results are reset first, so a zero combo
	/// leaves no bonus. When the combo is a multiple of m_BonusCrash_ComboCount, the check flag is
	/// set and the type is 1 if the rank's percentage is at least a roll from 0 to 99, otherwise 2.
	/// A percentage of 30 gives type 1 in 31 of 100 rolls. Rank 0 uses the first balance
	/// probability, other ranks the second.
	/// </summary>
	public void SetComboCount(int _CurrentRank, int ComboCount)
	{
		m_bComboExplosionCheck = false;
		m_BoardSwap.m_bComboBonusData = 0;

		if (0 == ComboCount)
		{
			return;
		}
	
		int _iBonusCrashPercent = 0;
		if (0 == _CurrentRank)
		{
			_iBonusCrashPercent = (int)DataManager.GetBalanceData().No1_BonusCrash_Probability;
		}
		else 
		{
			_iBonusCrashPercent = (int)DataManager.GetBalanceData().No2_BonusCrash_Probability;
		}

		if (0 == (int)ComboCount % m_BonusCrash_ComboCount)
		{
			m_bComboExplosionCheck = true;

			if (_iBonusCrashPercent >= UnityEngine.Random.Range(0, 100))
			{
				m_BoardSwap.m_bComboBonusData = 1;
			}
			else
			{
				m_BoardSwap.m_bComboBonusData = 2;
			}
		}
	}

	/// <summary>
	/// Explodes one random extra cell in rows Startx to Endx - 1 and columns Starty to Endy - 1,
	/// using the type stored by SetComboCount. Type 2 needs an explosion or broken ice this turn
	/// and accepts Normal, Iron or Titanium boards. Type 1 needs a plain explosion and accepts only
	/// Normal boards. The cell must hold a non-item block not already in the explosion or ice
	/// lists. Returns the number of candidates.
	/// </summary>
	int ComboBonus(int Startx, int Starty, int Endx, int Endy)
	{
		POINT[] tempBlocks = new POINT[m_MapHeight*m_MapWidth];
		for(int i = 0; i < m_MapHeight*m_MapWidth ;++i)
		{
			tempBlocks[i] = new POINT();
		}
		int tempCount = 0;
		if(2 == m_BoardSwap.m_bComboBonusData )
		{
			if (0 != m_BoardExplosion.GetExplosionSize() || 0 != m_BoardExplosion.GetCountOfIceExplosion())
			{
				tempCount = 0;
				
				for (int i = Startx; i < Endx; i++)
				{
					for (int j = Starty; j < Endy; j++)
					{
						if (!G5_Define.G5_BOARD_POS(i, j))
						{
							// A position off the board ends the search with 0 and discards the
							// candidates found so far.
							return 0;
						}
						//파괴하게 만든다
						if (enum_G5_Board.eG5_Board_Normal == m_Board[i, j].m_eBoard || enum_G5_Board.eG5_Board_Iron == m_Board[i, j].m_eBoard || enum_G5_Board.eG5_Board_Titanium == m_Board[i, j].m_eBoard)
						{
							bool temp = false;
							if (0 < m_BoardExplosion.GetCountOfExplosion())
							{
								for (int k = 0; k < m_BoardExplosion.GetCountOfExplosion(); k++)
								{
									if (m_BoardExplosion.GetExplosionList()[k].m_bPosHeight == i && m_BoardExplosion.GetExplosionList()[k].m_bPosWidth == j)
									{
										temp = true;
									}
								}
							}
							
							if (!temp)
							{
								if (0 < m_BoardExplosion.GetCountOfIceExplosion())
								{
									for (int k = 0; k < m_BoardExplosion.GetCountOfIceExplosion(); k++)
									{
										if (m_BoardExplosion.GetIceExplosionList()[k].m_bPosHeight == i && m_BoardExplosion.GetIceExplosionList()[k].m_bPosWidth == j)
										{
											temp = true;
										}
									}
								}
								
								if (enum_G5_Block.eG5_Block_None == m_Board[i,j].m_eBlock)
								{
									temp = true;
								}
								
								if ( CheckItem(i,j) )
								{
									temp = true;
								}
							}
							
							if (!temp)
							{
								tempBlocks[tempCount].m_Width= j;
								tempBlocks[tempCount].m_Height= i;
								tempCount++;
							}
						}
					}
				}
				
				if (0 != tempCount) 
				{
					// The chosen cell joins the combo-bonus ice list when iced, otherwise the
					// combo-bonus explosion list, and Explosion is called on it in both cases.
					POINT pp = tempBlocks[UnityEngine.Random.Range (0, tempCount)];
					if( CheckIce((byte)pp.m_Height, (byte)pp.m_Width))
					{
						m_BoardExplosion.AddComboBounsIceExplosionList((byte)pp.m_Height, (byte)pp.m_Width, (int)m_Board[pp.m_Height, pp.m_Width].m_eBlock);
						m_Board[pp.m_Height, pp.m_Width].Explosion ();
					}
					else
					{
						m_BoardExplosion.AddComboBounsExplosionList ((byte)pp.m_Height, (byte)pp.m_Width,  (int)m_Board[pp.m_Height, pp.m_Width].m_eBlock);
						m_Board[pp.m_Height, pp.m_Width].Explosion ();
					}
				}
			}
		}else if(1 == m_BoardSwap.m_bComboBonusData )
		{
			if (0 != m_BoardExplosion.GetExplosionSize())
			{
				tempCount = 0;
				
				for (int i = Startx; i < Endx; i++)
				{
					for (int j = Starty; j < Endy; j++)
					{
						if (!G5_Define.G5_BOARD_POS(i, j))
						{
							return 0;
						}
						//파괴하게 만든다
						if (enum_G5_Board.eG5_Board_Normal == m_Board[i, j].m_eBoard)
						{
							bool temp = false;
							if (0 < m_BoardExplosion.GetCountOfExplosion())
							{
								for (int k = 0; k < m_BoardExplosion.GetCountOfExplosion(); k++)
								{
									if (m_BoardExplosion.GetExplosionList()[k].m_bPosHeight == i && m_BoardExplosion.GetExplosionList()[k].m_bPosWidth == j)
									{
										temp = true;
									}
								}
							}
							
							if (false == temp)
							{
								if (0 < m_BoardExplosion.GetCountOfIceExplosion())
								{
									for (int k = 0; k < m_BoardExplosion.GetCountOfIceExplosion(); k++)
									{
										if (m_BoardExplosion.GetIceExplosionList()[k].m_bPosHeight == i && m_BoardExplosion.GetIceExplosionList()[k].m_bPosWidth == j)
										{
											temp = true;
										}
									}
								}
								
								if (enum_G5_Block.eG5_Block_None == m_Board[i,j].m_eBlock)
								{
									temp = true;
								}
								
								if (  CheckItem(i,j) )
								{
									temp = true;
								}
							}
							
							if (false == temp)
							{
								tempBlocks[tempCount].m_Width= j;
								tempBlocks[tempCount].m_Height= i;
								tempCount++;
							}
						}
					}
				}

				if (0 != tempCount) 
				{
					POINT pp = tempBlocks[UnityEngine.Random.Range (0, tempCount)];
					if( CheckIce((byte)pp.m_Height, (byte)pp.m_Width))
					{
						m_BoardExplosion.AddComboBounsIceExplosionList((byte)pp.m_Height, (byte)pp.m_Width, (int)m_Board[pp.m_Height, pp.m_Width].m_eBlock);
						m_Board[pp.m_Height, pp.m_Width].Explosion ();
					}
					else
					{
						m_BoardExplosion.AddComboBounsExplosionList ((byte)pp.m_Height, (byte)pp.m_Width,  (int)m_Board[pp.m_Height, pp.m_Width].m_eBlock);
						m_Board[pp.m_Height, pp.m_Width].Explosion ();
					}
				}
			}
		}

		return tempCount;
	}

	/// <summary>
	/// Fires a bomb described by item data around (Height, Width); codes below 40500000 are
	/// rejected. The blast has two bands: pCount.m_Height rows by pLine.m_Height columns centred on
	/// the cell, then pCount.m_Width columns by pLine.m_Width rows. Each useful cell in them is
	/// listed, exploded and has its ice broken, and a usable item there fires in turn. Offsets are
	/// integer halves, so a size of 3 covers one cell on each side and a size of 4 covers two
	/// before and one after.
	/// </summary>
	public bool UseBomb(int Height, int Width, uint BombCode)
	{
		if( 40500000 > BombCode )
		{
			return false;
		}
		POINT pCount = new POINT();
		POINT pLine = new POINT();

		GameItemData GameItemData = DataManager.GetGameItemData(BombCode);
		
		pCount.m_Width = GameItemData.TargetBlockCount_Width;
		pCount.m_Height = GameItemData.TargetBlockCount_Height;
		pLine.m_Width = GameItemData.TargetBlockLine_Width; 
		pLine.m_Height = GameItemData.TargetBlockLine_Height; 
		
		int wCount = 0;
		int temp1 = 0;
		temp1 = Height - (pCount.m_Height / 2);
		wCount = Width - (pCount.m_Width / 2);  
		
		int wCheck = 0; 
		int temp4 = 0;
		
		//다른 방향
		temp4 = Width - (pLine.m_Height / 2);
		wCheck =  Height - (pLine.m_Width / 2)  ;

		// For example, counts of 3 and 3 with lines of 1 and 1 make a plus shape: column Width for
		// rows Height - 1 to Height + 1, then row Height for columns Width - 1 to Width + 1. The
		// centre is listed by both bands.
		for (int i = temp1; i < temp1 + pCount.m_Height; i++)
	    { 
	        for (int j = temp4; j < temp4 + pLine.m_Height; j++) 
	        { 
				if (CheckUsefulness(i, j))
				{
					if ( i >= m_MapHeight || j >= m_MapWidth )
					{
						return false;
					}
					m_BoardExplosion.AddExplosionList((byte)i, (byte)j ,(int)m_Board[i, j].m_eBlock);
					m_Board[i, j].Explosion();
					
					m_Board[i, j].IceExplosion();
					
					if (  CheckItem(i,j) && m_Board[i, j].m_bItemUsable )
					{
						UseItem(i, j, m_Board[i, j].m_eBlock, false);
					}		
			    }
			}
        }
		
		for (int i = wCount; i < wCount + pCount.m_Width; i++)
	    { 
	        for (int j = wCheck; j < wCheck + pLine.m_Width; j++) 
	        {
				if (CheckUsefulness(j, i))
				{
					if ( j >= m_MapHeight || i >= m_MapWidth )
					{
						return false;
					}
					
					m_BoardExplosion.AddExplosionList((byte)j, (byte)i ,(int)m_Board[j, i].m_eBlock);
					m_Board[j, i].Explosion();
					
					m_Board[j, i].IceExplosion();
					
					if (  CheckItem(j,i) && m_Board[j, i].m_bItemUsable )
					{
						UseItem(j, i, m_Board[j, i].m_eBlock, false);
					}
				}
			}
		}
		
		// Boards are updated once, after both bands.
		CheckBoard();
		
		return true;
	}
	
	/// <summary>
	/// Fires the item at (Height, Width). Returns false if the cell's item was already used, or if
	/// the block value is not strictly between 6 and 19. Real mode lists, explodes and breaks ice
	/// over the area like UseBomb and then updates boards. Check mode only lists the area in
	/// m_CheckBoardExplosion and follows chained items in check mode.
	/// </summary>
	public bool UseItem(int Height, int Width, enum_G5_Block _eBlock, bool _IsOnlyCheck)
	{
		if(!m_Board[Height,Width].m_bItemUsable)
		{
			return false;
		}

		if( 6 < (int)_eBlock && (int)_eBlock < 19 )
		{
			m_Board[Height,Width].m_eBlock = _eBlock;
		}
		else
		{
			return false;
		}
	
		// The usable flag is cleared before the mode branch, so check runs clear it too. An item
		// reached again through the chained calls below is then not fired a second time.
		m_Board[Height,Width].m_bItemUsable = false;
		GameItemData gameItemData = DataManager.GetGameItemData_ByItemSort(_eBlock);
		POINT pCount = new POINT();
		POINT pLine  = new POINT();

		// Time items add time and hit only their own cell. Bomb items read the area from item
		// data. Any other type leaves all sizes at 0 and hits nothing.
		if(gameItemData.ltemType == GameItemData.ItemTypeEnum.ItemType_Time)
		{
			G5_GameUI.AddDecreaseTime(gameItemData.TimeCount);
			pCount.m_Height = 1;
			pCount.m_Width = 1;
			pLine.m_Height = 1;
			pLine.m_Width = 1;
		}
		else if(gameItemData.ltemType == GameItemData.ItemTypeEnum.ItemType_Bomb)
		{
			pCount.m_Height = DataManager.GetGameItemData(gameItemData.ItemCode).TargetBlockCount_Height;
			pCount.m_Width  = DataManager.GetGameItemData(gameItemData.ItemCode).TargetBlockCount_Width;
			pLine.m_Height  = DataManager.GetGameItemData(gameItemData.ItemCode).TargetBlockLine_Height;
			pLine.m_Width   = DataManager.GetGameItemData(gameItemData.ItemCode).TargetBlockLine_Width;
		}

		int wCount = 0;
		int temp1 = 0;
		// Offsets are integer halves of the sizes; a size of 5 starts two cells before the item.
		temp1 = Height - (pCount.m_Height / 2);
		wCount = Width - (pCount.m_Width / 2);  
		
		int wCheck = 0; 
		int temp4 = 0;
		
		//다른 방향
		temp4 = Width - (pLine.m_Height / 2);
		wCheck =  Height - (pLine.m_Width / 2)  ;
	
		if(!_IsOnlyCheck)
		{
			for (int i = temp1; i < temp1 + pCount.m_Height; i++)
		    { 
		        for (int j = temp4; j < temp4 + pLine.m_Height; j++) 
		        { 
					if (CheckUsefulness(i, j))
					{
						if ( i >= m_MapHeight || j >= m_MapWidth )
						{
							return false;
						}

						m_BoardExplosion.AddExplosionList((byte)i, (byte)j ,(int)m_Board[i, j].m_eBlock);
						m_Board[i, j].Explosion();
						
						m_Board[i, j].IceExplosion();
						
						if (  CheckItem(i,j) && m_Board[i, j].m_bItemUsable)
						{
							UseItem(i, j, m_Board[i, j].m_eBlock, _IsOnlyCheck);
						}		
				    }
				}
	        }

			for (int i = wCount; i < wCount + pCount.m_Width; i++)
		    { 
		        for (int j = wCheck; j < wCheck + pLine.m_Width; j++) 
		        {
					if (CheckUsefulness(j, i))
					{
						if ( j >= m_MapHeight || i >= m_MapWidth )
						{
							return false;
						}

						m_BoardExplosion.AddExplosionList((byte)j, (byte)i ,(int)m_Board[j, i].m_eBlock);
						m_Board[j, i].Explosion();
						
						m_Board[j, i].IceExplosion();
						
						if (  CheckItem(j,i) && m_Board[j, i].m_bItemUsable)
						{
							UseItem(j, i, m_Board[j, i].m_eBlock, _IsOnlyCheck);
						}
					}
				}
			}
			
			CheckBoard();
		}
		else
		{
			for (int i = temp1; i < temp1 + pCount.m_Height; i++)
		    { 
		        for (int j = temp4; j < temp4 + pLine.m_Height; j++) 
		        { 
					if (CheckUsefulness(i, j))
					{
						if ( i >= m_MapHeight || j >= m_MapWidth )
						{
							return false;
						}

						m_CheckBoardExplosion.AddExplosionList((byte)i, (byte)j ,(int)m_Board[i, j].m_eBlock);
						if (  CheckItem(i,j) && m_Board[i, j].m_bItemUsable)
						{
							UseItem(i, j, m_Board[i, j].m_eBlock, _IsOnlyCheck);
						}		
				    }
				}
	        }
			
			for (int i = wCount; i < wCount + pCount.m_Width; i++)
		    { 
		        for (int j = wCheck; j < wCheck + pLine.m_Width; j++) 
		        {
					if (CheckUsefulness(j, i))
					{
						if ( j >= m_MapHeight || i >= m_MapWidth )
						{
							return false;
						}

						m_CheckBoardExplosion.AddExplosionList((byte)j, (byte)i ,(int)m_Board[j, i].m_eBlock);
						if (  CheckItem(j,i) && m_Board[j, i].m_bItemUsable)
						{
							UseItem(j, i, m_Board[j, i].m_eBlock, _IsOnlyCheck);
						}
					}
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Counts a combo when the previous successful swap was less than 3 seconds ago, and resets it
	/// when more than 3 seconds passed. A gap of exactly 3 seconds leaves the count unchanged.
	/// </summary>
	void UpdateComboCount()
	{
		m_ComboTimeNow = Time.time;
		m_ComboDelayTime =  m_ComboTimeNow - m_ComboTimeOld;

		if (m_ComboDelayTime < 3.0f)
		{
			m_CurrentComboCount++;
		}
		else if(m_ComboDelayTime > 3.0f)
		{
			m_CurrentComboCount = 0;
		}
	}

	/// <summary>
	/// Places each queued special item into its cell and marks the cell occupied, not exploding and
	/// installable. If the placed block counts as an item and the cell is iced, the ice is removed.
	/// </summary>
	void SetItemBoard()
	{
		int iHeight = 0;
		int iWidth  = 0;
		enum_G5_Block eBlock = enum_G5_Block.eG5_Block_None;
		foreach(G5_BoardPosition p in this.m_BoardExplosion.GetMakeItemList())
		{
			iHeight = p.m_bPosHeight;
			iWidth  = p.m_bPosWidth;
			eBlock  = p.m_eBlock;
			G5_Board pBoard = m_Board[iHeight, iWidth];
			pBoard.m_eBlock = eBlock;
			pBoard.ClearEmpty();
			pBoard.ClearExplosion();
			pBoard.m_eInstall = enum_G5_Install.eG5_Install_Possible;
			
			if(CheckItem(iHeight, iWidth) && CheckIce((byte)iHeight, (byte)iWidth))
			{
				pBoard.m_eLayer = enum_G5_Layer.eG5_Layer_None;
			}
		}
	}

	/// <summary>
	/// Handles a swap of two items. Items of the same kind go to MakeUpgradeItem, and different
	/// kinds fire both items when m_IsUseItem_ByEachOtherSwap is set. Returns false when only one
	/// cell is an item, so BoardExplosion falls back to normal runs.
	/// </summary>
	bool ItemSwapExplosion(bool _IsOnlyCheck)
	{
		if(CheckItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth) &&
		   CheckItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth))
		{
			if(IsSameItem_ForSwap(m_BoardSwap.m_BlockData, m_BoardSwapTarget.m_BlockData))
			{
				if(!MakeUpgradeItem(_IsOnlyCheck)) return false;
					return true;
			
			}
			else if(m_ItemManager.m_IsUseItem_ByEachOtherSwap)
			{
				UseItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, 
				        m_Board[m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth].m_eBlock, _IsOnlyCheck);
				UseItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, 
				        m_Board[m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth].m_eBlock, _IsOnlyCheck);
				return true;								
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True only for two ThunderBolts, two Meteos, two Blizzards or two TimeMachines. The values
	/// come from the pre-swap record.
	/// </summary>
	bool IsSameItem_ForSwap(int _eBlock1, int _eBlock2)
	{
		if((int)enum_G5_Block.eG5_Block_ThunderBolt == _eBlock1 && 
		   (int)enum_G5_Block.eG5_Block_ThunderBolt == _eBlock2)
		{
			return true;
		}

		if((int)enum_G5_Block.eG5_Block_Meteo == _eBlock1 && 
		   (int)enum_G5_Block.eG5_Block_Meteo == _eBlock2)
		{
			return true;
		}

		if((int)enum_G5_Block.eG5_Block_Blizzard == _eBlock1 && 
		   (int)enum_G5_Block.eG5_Block_Blizzard == _eBlock2)
		{
			return true;
		}

		if((int)enum_G5_Block.eG5_Block_TimeMachine == _eBlock1 && 
		   (int)enum_G5_Block.eG5_Block_TimeMachine == _eBlock2)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Turns a same-kind item pair into its upgraded item when that item is equipped. In real mode
	/// both cells are listed and exploded, their ice breaks, boards are updated, and the upgraded
	/// item is queued at the target cell with both cells as its sources. Check mode only lists both
	/// cells. Without the equipment, the pair is fired as two items if each-other swaps are
	/// allowed.
	/// </summary>
	bool MakeUpgradeItem(bool _IsOnlyCheck)
	{
		bool _IsCanUpgrade = false;
		enum_G5_Block _eUpgradeItemSort = enum_G5_Block.eG5_Block_None;
		// Keyed on the start cell's pre-swap block; IsSameItem_ForSwap has already made sure the
		// target matches it.
		switch(m_BoardSwap.m_BlockData)
		{
		case (int)enum_G5_Block.eG5_Block_ThunderBolt:
			if(m_ItemManager.m_IsThunderBoltEquip)
			{
				_IsCanUpgrade = true;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_ThunderBolt;
			}
			else
			{
				_IsCanUpgrade = false;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_None;
			}
			break;
		case (int)enum_G5_Block.eG5_Block_Meteo:
			if(m_ItemManager.m_IsMeteoEquip)
			{
				_IsCanUpgrade = true;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_Meteo;
			}
			else 
			{
				_IsCanUpgrade = false;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_None;
			}
			break;
		case (int)enum_G5_Block.eG5_Block_Blizzard:
			if(m_ItemManager.m_IsBlizzardEquip)
			{
				_IsCanUpgrade = true;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_Blizzard;
			}
			else 
			{
				_IsCanUpgrade = false;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_None;
			}
			break;
		case (int)enum_G5_Block.eG5_Block_TimeMachine:
			if(m_ItemManager.m_IsTimeMachineEquip)
			{
				_IsCanUpgrade = true;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_TimeMachine;
			}
			else 
			{
				_IsCanUpgrade = false;
				_eUpgradeItemSort = enum_G5_Block.eG5_Block_None;
			}
			break;
		default:
			break;
		}

		if(_IsCanUpgrade)
		{
			POINT [] InputPosition = new POINT[2];
			for(int i = 0; i < InputPosition.Length; ++i)
			{
				InputPosition[i] = new POINT();
			}
			InputPosition[0].m_Height = m_BoardSwap.m_bPosHeight;
			InputPosition[0].m_Width  = m_BoardSwap.m_bPosWidth;

			InputPosition[1].m_Height = m_BoardSwapTarget.m_bPosHeight;
			InputPosition[1].m_Width  = m_BoardSwapTarget.m_bPosWidth;

			if(!_IsOnlyCheck)
			{
				m_BoardExplosion.AddExplosionList( m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, m_BoardSwap.m_BlockData);
				m_BoardExplosion.AddExplosionList( m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, m_BoardSwapTarget.m_BlockData);
				m_Board[m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth].Explosion();
				m_Board[m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth].Explosion();
				
				m_Board[m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth].IceExplosion();
				m_Board[m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth].IceExplosion();
				CheckBoard();

				switch(_eUpgradeItemSort)
				{
				case enum_G5_Block.eG5_Block_ThunderBolt:
					m_BoardExplosion.AddMakeItemList(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, (int)enum_G5_Block.eG5_Block_UpgradeThunderBolt, InputPosition, 2);	
					break;
				case enum_G5_Block.eG5_Block_Blizzard:
					m_BoardExplosion.AddMakeItemList(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, (int)enum_G5_Block.eG5_Block_UpgradeBlizzard, InputPosition, 2);	
					break;
				case enum_G5_Block.eG5_Block_Meteo:
					m_BoardExplosion.AddMakeItemList(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, (int)enum_G5_Block.eG5_Block_UpgradeMeteo, InputPosition, 2);	
					break;
				case enum_G5_Block.eG5_Block_TimeMachine:
					m_BoardExplosion.AddMakeItemList(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, (int)enum_G5_Block.eG5_Block_UpgradeTimeMachine, InputPosition, 2);	
					break;
				default:
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("UpgradeItem Failed !! Check UpgradeItemSort !!");
					break;
				}
			}
			else
			{
				m_CheckBoardExplosion.AddExplosionList( m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, m_BoardSwap.m_BlockData);
				m_CheckBoardExplosion.AddExplosionList( m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, m_BoardSwapTarget.m_BlockData);
			}
			return true;
		}
		else
		{//기존 방식 폭발

			if(!_IsCanUpgrade)
			{
				if(m_ItemManager.m_IsUseItem_ByEachOtherSwap)
				{
					UseItem(m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth, 
					        m_Board[m_BoardSwap.m_bPosHeight, m_BoardSwap.m_bPosWidth].m_eBlock, _IsOnlyCheck);
					UseItem(m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth, 
					        m_Board[m_BoardSwapTarget.m_bPosHeight, m_BoardSwapTarget.m_bPosWidth].m_eBlock, _IsOnlyCheck);
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		return false;
	}


	public int CountOfBoard(enum_G5_Board Board)
	{
		int iCount = 0;
		
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if (m_Board[i, j].m_eBoard == Board)
				{
					iCount++;
				}
			}
		}
		
		return iCount;
	}

	/// <summary>
	/// Counts cells whose board is still Normal, Iron or Titanium.
	/// </summary>
	public int CountOfAllBoard()
	{
		int iCount = 0;
		
		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				if (m_Board[i, j].m_eBoard == enum_G5_Board.eG5_Board_Normal ||
				    m_Board[i, j].m_eBoard == enum_G5_Board.eG5_Board_Iron ||
				    m_Board[i, j].m_eBoard == enum_G5_Board.eG5_Board_Titanium)
				{
					iCount++;
				}
			}
		}
		
		return iCount;
	}

	/// <summary>
	/// Reshuffles the board. It picks a pattern different from the current one, builds the matching
	/// mix layout, then rewrites every non-item cell that holds a block. A cell whose current value
	/// is 0 to 5, where the layout has no block, gets a random kind from eG5_Block_Normal up to
	/// m_BlockSortCount; every other cell takes the layout's block.
	/// </summary>
	public void BlocksMix()
    {
		// Redraws until the pattern changes. With seven patterns, each draw repeats the old one
		// with a chance of 1 in 7.
		while(true)
		{
			int tempMapPattern = m_MapPattern;
	        m_MapPattern = Random.Range(0, 7);
			if( tempMapPattern != m_MapPattern)
				break;
		}

		if( !m_IsDungeonMode )
		{
			InitMixBoard();
		}

		if( m_IsDungeonMode )
		{
			InitMixBoard_DG();
		}
		
        for (int i = 0; i < m_MapHeight; i++)
        {
            for (int j = 0; j < m_MapWidth; j++)
            {
				if (CheckItem(i,j))
				{
					continue;
				}
				
                if (enum_G5_Block.eG5_Block_None == m_Board[i, j].m_eBlock || enum_G5_Block.eG5_Block_None == m_Board[i, j].m_eBlock)
				{
					continue;
				}

				if ((int)m_Board[i, j].m_eBlock >= 0 && (int)m_Board[i, j].m_eBlock <= 5 && enum_G5_Block.eG5_Block_None == m_MixBoard[i,j].m_eBlock)
				{
					enum_G5_Block Eblock = (enum_G5_Block)UnityEngine.Random.Range((int)enum_G5_Block.eG5_Block_Normal, (int)m_BlockSortCount);
	                m_Board[i, j].m_eBlock = Eblock;
				}
				else
				{	
					m_Board[i, j].m_eBlock = m_MixBoard[i, j].m_eBlock;	
				}
            }
        }

    }

	/// <summary>
	/// Row-major index: width 8, column 3, row 2 gives 19.
	/// </summary>
	public int TiletoIndex(int Width, int Hight)
	{
		return Hight * m_MapWidth + Width;
	}

	/// <summary>
	/// Score for clearing a tile: 20 if it still has a Normal, Iron or Titanium board, plus 10 if
	/// iced, so an iced Iron tile is worth 30. _Width2 holds the row.
	/// </summary>
	public int IsCheckClear(int index)
	{
		int _Width = TiletoPos(index).m_Width;
		int _Width2 = TiletoPos(index).m_Height;
		int clear_value = 0;
		switch(m_Board[_Width2,_Width].m_eBoard)
		{
		case enum_G5_Board.eG5_Board_Normal:
		case enum_G5_Board.eG5_Board_Iron:
		case enum_G5_Board.eG5_Board_Titanium:
			clear_value += 20;
			break;
		}
		switch(m_Board[_Width2,_Width].m_eLayer)
		{
		case enum_G5_Layer.eG5_Layer_Ice:
			clear_value += 10;
			break;
		default:
			break;
		}
		return clear_value;
	}

	/// <summary>
	/// Inverse of TiletoIndex: index 19 on width 8 gives row 2, column 3. A part out of range is
	/// logged and set to 0.
	/// </summary>
	public POINT TiletoPos(int index)
	{
		POINT pp = new POINT ();
		pp.m_Height = index / m_MapWidth;
		pp.m_Width  = index % m_MapWidth;
		if( pp.m_Height <0 || pp.m_Height >= m_MapHeight)
        {
		DebugMessageMgr.Log("ERROR :: TiletoPos ");
		pp.m_Height = 0;
		}
		 if( pp.m_Width <0 || pp.m_Width >= m_MapWidth)
        {
		DebugMessageMgr.Log("ERROR :: TiletoPos ");
		pp.m_Width = 0;
		}
		return pp;
	}

	/// <summary>
	/// Adds a hint for the cell at (y, x) only when m_eBoardGrade, left by the latest IsHintCheck,
	/// is above the last accepted grade, so accepted hints rise in grade. The hint is flagged not
	/// clear when its cell still has a Normal, Iron or Titanium board. An accepted hint also sets
	/// IsExistItem on the hint manager.
	/// </summary>
	public void InsertHintData(int y, int x,  enum_G5_Move_Direction direction)
	{
		if( (int)m_eBoardGrade <= m_nLastBoardGrade )
		{
			return;
		}

		m_nLastBoardGrade = (int)m_eBoardGrade;

		m_HintMgr.IsExistItem = true;
		HintData hint = new HintData();
		
		hint.Width  = (uint) x;
		hint.Height = (uint) y;	
		hint.Direction = direction;
		hint.BoardType = (int) m_eBoardGrade;
		hint.NoneClearBoard_Type = HintData.enum_NoneClearBoard_Type.Hint_Clear;
		switch(m_Board[y,x].m_eBoard)
		{
		case enum_G5_Board.eG5_Board_Normal:
		case enum_G5_Board.eG5_Board_Iron:
		case enum_G5_Board.eG5_Board_Titanium:
			hint.NoneClearBoard_Type = HintData.enum_NoneClearBoard_Type.Hint_None_Clear;
			break;
		}
		
		m_HintMgr.TotalHintList.Add(hint);
	}

	/// <summary>
	/// Tests one hint pattern. (y1, x1) is the cell being moved, (yy, xx) the cell it moves into,
	/// and (y2, x2) and (y3, x3) the cells that must already hold block. Ice at the mover or its
	/// destination, and values at or above eG5_Block_Max, reject the pattern. The best uncleared
	/// board grade among the destination and the fixed cells is stored in m_eBoardGrade, compared
	/// in enum order, and iced fixed cells on such boards set m_bFindIceBlock.
	/// </summary>
	public bool IsHintCheck(enum_G5_Block block, int y1, int x1, int y2, int x2, int y3, int x3, int yy, int xx)
	{
		if(m_Board[y1,x1].m_eBlock != block)
		{
			return false;
		}
		if(m_Board[y2,x2].m_eBlock != block)
		{
			return false;
		}
		if(m_Board[y3,x3].m_eBlock != block)
		{
			return false;
		}
		
		if(m_Board[yy,xx].m_eLayer == enum_G5_Layer.eG5_Layer_Ice || m_Board[y1, x1].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return false;
		}

		if(m_Board[yy,xx].m_eBlock >= enum_G5_Block.eG5_Block_Max || m_Board[y1,x1].m_eBlock >= enum_G5_Block.eG5_Block_Max)
		{
			return false;
		}

		m_eBoardGrade = enum_G5_Board.eG5_Board_Clear;

	    if( m_Board[yy,xx].m_eBoard > enum_G5_Board.eG5_Board_Normal &&
			m_Board[y1,x1].m_eBoard <= enum_G5_Board.eG5_Board_Titanium &&
			m_eBoardGrade <  m_Board[yy,xx].m_eBoard)
		{
			m_eBoardGrade =  m_Board[yy,xx].m_eBoard;
		}
		
		if( m_Board[y2,x2].m_eBoard > enum_G5_Board.eG5_Board_Normal &&
			m_Board[y2,x2].m_eBoard <= enum_G5_Board.eG5_Board_Titanium)
		{
			if( m_eBoardGrade <  m_Board[y2,x2].m_eBoard )
			{
				m_eBoardGrade =  m_Board[y2,x2].m_eBoard;
			}

			if( m_Board[y2,x2].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
			{
				m_bFindIceBlock = true;
			}
		}
		
		if( m_Board[y3,x3].m_eBoard > enum_G5_Board.eG5_Board_Normal &&
			m_Board[y3,x3].m_eBoard <= enum_G5_Board.eG5_Board_Titanium)
		{
			if( m_eBoardGrade <  m_Board[y3,x3].m_eBoard )
			{
				m_eBoardGrade =  m_Board[y3,x3].m_eBoard;
			}
			if( m_Board[y3,x3].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
			{
				m_bFindIceBlock = true;
			}
		}

		if( m_bFindIceBlockMode && !m_bFindIceBlock )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Tries sixteen patterns for moving the cell (i, j) one step and returns the direction of the
	/// first that holds, or None. The order is four straight lines with a gap, two left/right moves
	/// landing between matching cells above and below, two up/down moves landing between matching
	/// cells left and right, then eight L shapes. Up first needs the block at rows i - 2 and i - 3.
	/// Rows are bounded by the hint height, columns by the map width.
	/// </summary>
	public enum_G5_Move_Direction	CheckAddHint(enum_G5_Block block, int i, int j)
	{
		
		if( i-3 >= 0 && IsHintCheck(block, i, j, i-2, j, i-3, j, i-1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Up;
		}
		
		if( i+3 < m_nMapHintHeight &&  IsHintCheck(block, i, j, i+2, j, i+3, j, i+1, j) )
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Down;
		}
		
		if( j- 3>= 0 && IsHintCheck(block, i, j, i, j-2, i, j-3, i, j-1) )
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Left;
		}
		
		if( j+3 < m_MapWidth && IsHintCheck(block, i, j, i, j+2, i, j+3, i, j+1) )
			{
				return enum_G5_Move_Direction.eG5_Move_Direction_Right;
			}
		
		if( j-1 >= 0 && i-1 >= 0 && i+1 < m_nMapHintHeight && IsHintCheck(block, i, j,  i-1, j-1, i+1, j-1, i, j-1))
		{
				return enum_G5_Move_Direction.eG5_Move_Direction_Left;
		}
		
		if( j+1 < m_MapWidth && i-1 >= 0 && i+1 < m_nMapHintHeight && IsHintCheck(block, i, j,  i-1, j+1, i+1, j+1, i, j+1))
		{
				return enum_G5_Move_Direction.eG5_Move_Direction_Right;
		}
		
		if( i-1 >= 0 && j-1 >= 0  && j+1 < m_MapWidth && IsHintCheck(block, i, j,  i-1, j-1, i-1, j+1,  i-1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Up;
		}
		
		if( i+1 < m_nMapHintHeight && j-1 >= 0   && j+1 < m_MapWidth  && IsHintCheck(block, i, j,  i+1, j-1, i+1, j+1, i+1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Down;
		}
					
		if( j-1 >= 0 && i-2 >= 0 && IsHintCheck(block, i, j,  i-1, j-1, i-2, j-1, i, j-1))
		{
				return enum_G5_Move_Direction.eG5_Move_Direction_Left;
		}

		

		if( j-1 >= 0 && i+2 < m_nMapHintHeight && IsHintCheck(block, i, j,  i+1, j-1, i+2, j-1, i, j-1))
		{
				return enum_G5_Move_Direction.eG5_Move_Direction_Left;
		}
		
		if( j+1 < m_MapWidth && i-2 >= 0 && IsHintCheck(block, i, j,  i-1, j+1, i-2, j+1, i, j+1))
		{
				return enum_G5_Move_Direction.eG5_Move_Direction_Right;
		}

		if( j+1 < m_MapWidth && i+2 < m_nMapHintHeight && IsHintCheck(block, i, j,  i+1, j+1, i+2, j+1, i, j+1))
		{
				return enum_G5_Move_Direction.eG5_Move_Direction_Right;
		}

		if( i-1 >= 0 && j+2 < m_MapWidth && IsHintCheck(block, i, j,  i-1, j+1, i-1, j+2, i-1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Up;
		}
		
		if( i+1 < m_nMapHintHeight && j+2 < m_MapWidth && IsHintCheck(block, i, j,  i+1, j+1, i+1, j+2, i+1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Down;
		}

		if( i-1 >= 0 && j-2 >= 0 && IsHintCheck(block, i, j,  i-1, j-1, i-1, j-2,  i-1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Up;
		}
		
		if( i+1 < m_nMapHintHeight && j-2 >= 0 && IsHintCheck(block, i, j,  i+1, j-1, i+1, j-2, i+1, j))
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_Down;
		}
		return enum_G5_Move_Direction.eG5_Move_Direction_None;
	}
	
	
	/// <summary>
	/// Checks only the four patterns for the given direction, with the same shapes and bounds as
	/// CheckAddHint.
	/// </summary>
	public bool IsValideHint(enum_G5_Block block, int i, int j, enum_G5_Move_Direction eDir)
	{
		if(eDir == enum_G5_Move_Direction.eG5_Move_Direction_Up)
		{
			if( i-3 >= 0 && IsHintCheck(block, i, j, i-2, j, i-3, j, i-1, j))
			{
				return true;
			}
			
			if( i-1 >= 0 && j-1 >= 0  && j+1 < m_MapWidth && IsHintCheck(block, i, j,  i-1, j-1, i-1, j+1,  i-1, j))
			{
				return true;
			}
		
			if( i-1 >= 0 && j+2 < m_MapWidth && IsHintCheck(block, i, j,  i-1, j+1, i-1, j+2, i-1, j))
			{
				return true;
			}

			if( i-1 >= 0 && j-2 >= 0 && IsHintCheck(block, i, j,  i-1, j-1, i-1, j-2,  i-1, j))
			{
				return true;
			}
		}
		
		if(eDir == enum_G5_Move_Direction.eG5_Move_Direction_Down)
		{
			if( i+3 < m_nMapHintHeight &&  IsHintCheck(block, i, j, i+2, j, i+3, j, i+1, j) )
			{
				return true;
			}
			
			if( i+1 < m_nMapHintHeight && j-1 >= 0   && j+1 < m_MapWidth  && IsHintCheck(block, i, j,  i+1, j-1, i+1, j+1, i+1, j))
			{
				return true;
			}
			
			if( i+1 < m_nMapHintHeight && j+2 < m_MapWidth && IsHintCheck(block, i, j,  i+1, j+1, i+1, j+2, i+1, j))
			{
				return true;
			}
			
			if( i+1 < m_nMapHintHeight && j-2 >= 0 && IsHintCheck(block, i, j,  i+1, j-1, i+1, j-2, i+1, j))
			{
				return true;
			}
		}
		
		if( eDir == enum_G5_Move_Direction.eG5_Move_Direction_Left)
		{
			if( j- 3>= 0 && IsHintCheck(block, i, j, i, j-2, i, j-3, i, j-1) )
			{
				return true;
			}
			if( j-1 >= 0 && i-1 >= 0 && i+1 < m_nMapHintHeight && IsHintCheck(block, i, j,  i-1, j-1, i+1, j-1, i, j-1))
			{
				return true;
			}
			
			if( j-1 >= 0 && i-2 >= 0 && IsHintCheck(block, i, j,  i-1, j-1, i-2, j-1, i, j-1))
			{
				return true;
			}
			
			if( j-1 >= 0 && i+2 < m_nMapHintHeight && IsHintCheck(block, i, j,  i+1, j-1, i+2, j-1, i, j-1))
			{
				return true;
			}
		}
		
		if( eDir == enum_G5_Move_Direction.eG5_Move_Direction_Right)
		{
			if( j+3 < m_MapWidth && IsHintCheck(block, i, j, i, j+2, i, j+3, i, j+1) )
			{
				return true;
			}
			
			if( j+1 < m_MapWidth && i-1 >= 0 && i+1 < m_nMapHintHeight && IsHintCheck(block, i, j,  i-1, j+1, i+1, j+1, i, j+1))
			{
				return true;
			}
			
			if( j+1 < m_MapWidth && i-2 >= 0 && IsHintCheck(block, i, j,  i-1, j+1, i-2, j+1, i, j+1))
			{
				return true;
			}
			
			if( j+1 < m_MapWidth && i+2 < m_nMapHintHeight && IsHintCheck(block, i, j,  i+1, j+1, i+2, j+1, i, j+1))
			{
				return true;
			}
		}
		return false;
		
	}
	
	// 변경된 블럭이 수행  되는 CHECK
	 public bool CheckInversHint(enum_G5_Block block, int y1, int x1, int y2, int x2)
	{
		// The first position must lie inside the hint area. A second position outside it counts as
		// compatible; inside, it passes only when it does not hold block.
		if( y1 < 0 || x1 < 0 || y1 >= m_nMapHintHeight || x1 >= m_MapWidth)
		{
			return false;
		}

		if(y2 < 0 || x2 < 0 || y2 >= m_nMapHintHeight || x2 >= m_MapWidth)
		{
			return true;
		} 

	    if( m_Board[y2, x2].m_eBlock == block )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Marks in m_DiffBlock the kinds found at up to three positions, stopping at the first
	/// position outside the hint area, and returns whether all three were inside. Block values
	/// index the flags directly, so they must be below 19.
	/// </summary>
	public bool CheckDiffBlock2(int y1, int x1, int y2, int x2, int y3, int x3)
	{
		if( y1 < 0 || x1 < 0 || y1 >= m_nMapHintHeight || x1 >= m_MapWidth)
		{
			return false;
		}

		m_DiffBlock[(int)m_Board[y1, x1].m_eBlock] = true;

		if(y2 < 0 || x2 < 0 || y2 >= m_nMapHintHeight || x2 >= m_MapWidth)
		{
			return false;
		} 

		m_DiffBlock[(int)m_Board[y2, x2].m_eBlock] = true;
		
		if(y3 < 0 || x3 < 0 || y3 >= m_nMapHintHeight || x3 >= m_MapWidth)
		{
			return false;
		} 

		m_DiffBlock[(int)m_Board[y3, x3].m_eBlock] = true;

		return true;
	}

	public void ClearChangeBlock()
	{
		m_HintMgr.ClearChangeBlock();
	}

	/// <summary>
	/// Looks for a kind absent from the cell and its neighbours, then plans changing up to three
	/// neighbours that hold a block to it: down, up, left, then right only while fewer than three
	/// were taken. The sides add 1, 2, 4 and 8 to m_nChecker. With three changes, 13 gives Up, 11
	/// Right, 14 Down and 7 Left; when all four neighbours hold blocks, the first three are taken
	/// and 7 gives Left.
	/// </summary>
	public bool  InverseHit4Dir2(int i, int j)
	{
		int x;
		
		for( x= 0 ; x <5; x++)
		{
			m_DiffBlock[x] = false;
		}

		m_DiffBlock[(int)m_Board[i, j].m_eBlock] = true;
		
		CheckDiffBlock2(i+1, j, i, j-1, i, j+1);
		CheckDiffBlock2(i-1, j, i, j-1, i, j+1);
		CheckDiffBlock2(i, j-1, i-1, j, i+1, j);
		CheckDiffBlock2(i-1, j, i, j+1, i+1, j);
		
		
		enum_G5_Block diff_block = enum_G5_Block.eG5_Block_None;
		// The last unmarked value from 0 to 5 wins, because the loop keeps overwriting.
		for( x= 0 ; x <= 5 ; x++)
		{
			if(m_DiffBlock[x] == false)
			{
				diff_block = (enum_G5_Block) x;
			} 
		}
		
		if(diff_block !=enum_G5_Block.eG5_Block_None)
		{
			m_HintMgr.ClearChangeBlock();
			
			int m_nChecker = 0;
			int m_nCount = 0;		
			if( i+1 < m_nMapHintHeight && m_Board[i+1,j].m_eBlock != enum_G5_Block.eG5_Block_None)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i+1, j);
				
				m_nCount ++;
				m_nChecker +=  1;
			}

			if( i-1 >= 0 && m_Board[i-1,j].m_eBlock != enum_G5_Block.eG5_Block_None)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i-1, j);
					
				m_nCount ++;
				m_nChecker += 2 ;
			}
			
			if( j-1 >= 0 && m_Board[i,j-1].m_eBlock != enum_G5_Block.eG5_Block_None)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i, j-1);
				
				m_nCount ++;				
				m_nChecker +=4 ;
			}
						
			// Right is only taken while fewer than three sides were taken, so the sum 15 cannot
			// occur.
			if ( j+1 < m_MapWidth && m_nCount < 3 && m_Board[i,j+1].m_eBlock != enum_G5_Block.eG5_Block_None)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i, j+1);
				
				m_nChecker += 8 ;
				m_nCount++;
			}
			
			if( m_nCount < 3)
			{
				return false;
			}
			
			// Sets the last grade to this cell's board grade, so InsertHintData accepts the hint
			// only if the latest pattern check left a higher grade.
			m_nLastBoardGrade = (int)m_Board[i,j].m_eBoard;

			if( m_nChecker == 13)
			{
				InsertHintData( i, j, enum_G5_Move_Direction.eG5_Move_Direction_Up );
			}
			else if( m_nChecker == 11)
			{
				InsertHintData( i, j, enum_G5_Move_Direction.eG5_Move_Direction_Right );
			}
			else if( m_nChecker == 14)
			{
				InsertHintData( i, j, enum_G5_Move_Direction.eG5_Move_Direction_Down );
			}
			else if( m_nChecker == 7)
			{
				InsertHintData(i, j, enum_G5_Move_Direction.eG5_Move_Direction_Left );
			}
			
			return true;
		}
	
		return false;
	}

	/// <summary>
	/// Tells whether block at (y, x) would complete a line of three: two equal cells to the left,
	/// right, above or below, or one on each side horizontally or vertically. Columns are bounded
	/// by the map width and rows by the hint height; (y, x) itself must be inside.
	/// </summary>
	public bool CheckExplosionBlock(enum_G5_Block block, int y, int x)
	{
		if( 0 <= x-2 && m_Board[y, x-2].m_eBlock == block &&
			m_Board[y, x-1].m_eBlock == block )
		{
			return true;
		}

		if( x+2 < m_MapWidth  && m_Board[y, x+2].m_eBlock == block &&
			m_Board[y, x+1].m_eBlock == block )
		{
			return true;
		}
		
		if( 0 <= y-2  && m_Board[y-2, x].m_eBlock == block &&
			m_Board[y-1, x].m_eBlock == block )
		{
			return true;
		}
		if( y+2 < m_nMapHintHeight  && m_Board[y+2, x].m_eBlock == block &&
			m_Board[y+1, x].m_eBlock == block )
		{
			return true;
		}

		if( 0 <= x-1 && m_Board[y, x-1].m_eBlock == block &&
			x+1 < m_MapWidth && m_Board[y, x+1].m_eBlock == block )
		{
			return true;
		}
			
		if( 0 <= y-1 && m_Board[y-1, x].m_eBlock == block &&
			y+1 < m_nMapHintHeight && m_Board[y+1, x].m_eBlock == block )
		{
			return true;
		}
		return false;	
	}

	/// <summary>
	/// True when placing block on each of the four neighbours of (y, x) that lie in the hint area
	/// would not complete a line of three.
	/// </summary>
	public bool CheckDiffBlock(enum_G5_Block block, int y, int x)
	{
		if( y-1 >= 0 && 
			 x >= 0 && 
			 y-1 < m_nMapHintHeight &&
			 x < m_nMapHintWidth &&
		   CheckExplosionBlock(block, y-1, x) )
		{
			return false;
		}

		if( y+1 >= 0 && 
			 x >= 0 && 
			 y+1 < m_nMapHintHeight &&
			 x < m_nMapHintWidth &&
		   CheckExplosionBlock(block, y+1, x) )
		{
			return false;
		}

		if ( y >= 0 && 
			x-1 >= 0 && 
			y < m_nMapHintHeight &&
			x-1 < m_nMapHintWidth && 
			CheckExplosionBlock(block, y, x-1) )
		{
			return false;
		}

		if ( y >= 0 && 
			x+1 >= 0 && 
			y < m_nMapHintHeight &&
			x+1 < m_nMapHintWidth && 
			CheckExplosionBlock(block, y, x+1) )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Counts sides that are outside the hint area or hold no block. Two or more make a corner; for
	/// example, the top-left cell of a full board counts 2.
	/// </summary>
	public bool IsCornerBlock(int y, int x)
	{
		int t = 0;
		if( y-1 >= 0 && 
	 	    x >= 0 && 
	        y-1 < m_nMapHintHeight &&
	        x < m_nMapHintWidth)
		{
			if(m_Board[y-1, x].m_eBlock == enum_G5_Block.eG5_Block_None)
			{
				t++;
			}
		}
		else
		{
			t++;
		}

		if( y+1 >= 0 && 
	 	    x >= 0 && 
	        y+1 < m_nMapHintHeight &&
	        x < m_nMapHintWidth)
		{
			if(m_Board[y+1, x].m_eBlock == enum_G5_Block.eG5_Block_None)
			{
				t++;
			}
		}
		else
		{
			t++;
		}

		if ( y >= 0 && 
			x-1 >= 0 && 
			y < m_nMapHintHeight &&
			x-1 < m_nMapHintWidth)
		{
			if(m_Board[y, x-1].m_eBlock == enum_G5_Block.eG5_Block_None)
			{
				t++;
			}
		}
		else
		{
			t++;
		}

		if( y >= 0 && 
			x+1 >= 0 && 
			y < m_nMapHintHeight &&
			x+1 < m_nMapHintWidth)
		{
			if(m_Board[y, x+1].m_eBlock == enum_G5_Block.eG5_Block_None)
			{
				t++;
			}
		}
		else
		{
			t++;
		}

		if(2 <= t)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True when any neighbour inside the hint area holds a block value strictly above
	/// eG5_Block_Max.
	/// </summary>
	public bool IsEventBlock(int y, int x)
	{
		if( y-1 >= 0 && 
	 	    x >= 0 && 
	        y-1 < m_nMapHintHeight &&
	        x < m_nMapHintWidth)
		{
			if(m_Board[y-1, x].m_eBlock > enum_G5_Block.eG5_Block_Max)
			{
				return true;
			}
		}
		if( y+1 >= 0 && 
	 	    x >= 0 && 
	        y+1 < m_nMapHintHeight &&
	        x < m_nMapHintWidth)
		{
			if(m_Board[y+1, x].m_eBlock > enum_G5_Block.eG5_Block_Max)
			{
				return true;
			}
		}
		if ( y >= 0 && 
			x-1 >= 0 && 
			y < m_nMapHintHeight &&
			x-1 < m_nMapHintWidth)
		{
			if(m_Board[y, x-1].m_eBlock > enum_G5_Block.eG5_Block_Max)
			{
				return true;
			}
		}

		if( y >= 0 && 
			x+1 >= 0 && 
			y < m_nMapHintHeight &&
			x+1 < m_nMapHintWidth)
		{
			if(m_Board[y, x+1].m_eBlock > enum_G5_Block.eG5_Block_Max)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Planner for non-corner cells. It picks the first kind from 0 to 4, other than the cell's
	/// own, that would not complete a line on any neighbour. If no neighbour holds a value above
	/// eG5_Block_Max, it plans changing up to three ordinary neighbours to that kind, with the same
	/// side sums and directions as InverseHit4Dir2. With fewer than three changes the plan is
	/// cleared and false returned.
	/// </summary>
	public bool InverseHit4Dir(int i, int j)
	{
		int x;

		for( x= 0 ; x <5; x++)
		{
			m_DiffBlock[x] = false;
		}

		// Only the centre's kind is marked here; the neighbours are judged through CheckDiffBlock.
		m_DiffBlock[(int)m_Board[i, j].m_eBlock] = true;
	

		enum_G5_Block diff_block = enum_G5_Block.eG5_Block_None;
		for( x= 0 ; x < 5 ; x++)
		{
			if(x == (int)m_Board[i,j].m_eBlock) continue;
			
			if(CheckDiffBlock((enum_G5_Block)x, i, j))
			{ 
				diff_block = (enum_G5_Block)x;
				break;
			}
		}

		if(diff_block < enum_G5_Block.eG5_Block_Max && !IsEventBlock(i,j) )
		{
			m_HintMgr.ClearChangeBlock();
			
			int m_nChecker = 0;
			int m_nCount = 0;		
			if( i+1 < m_nMapHintHeight && m_Board[i+1,j].m_eBlock < enum_G5_Block.eG5_Block_Max )
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i+1, j);
				
				m_nCount ++;
				m_nChecker +=  1;
			}

			if( i-1 >= 0 && m_Board[i-1,j].m_eBlock < enum_G5_Block.eG5_Block_Max)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i-1, j);
					
				m_nCount ++;
				m_nChecker += 2 ;
			}
			
			if( j-1 >= 0 && m_Board[i,j-1].m_eBlock < enum_G5_Block.eG5_Block_Max)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i, j-1);
				
				m_nCount ++;				
				m_nChecker +=4 ;
			}
						
			if ( j+1 < m_MapWidth && m_nCount < 3 && m_Board[i,j+1].m_eBlock < enum_G5_Block.eG5_Block_Max)
			{
				m_HintMgr.SetChangeBlock( diff_block, m_nCount, i, j+1);
				
				m_nChecker += 8 ;
				m_nCount++;
			}
			
			if( m_nCount < 3)
			{
				m_HintMgr.ClearChangeBlock();
				return false;
			}
			
			m_nLastBoardGrade = (int)m_Board[i,j].m_eBoard; 

			if( m_nChecker == 13)
			{
				InsertHintData( i, j, enum_G5_Move_Direction.eG5_Move_Direction_Up );
			}
			else if( m_nChecker == 11)
			{
				InsertHintData( i, j, enum_G5_Move_Direction.eG5_Move_Direction_Right );
			}
			else if( m_nChecker == 14)
			{
				InsertHintData( i, j, enum_G5_Move_Direction.eG5_Move_Direction_Down );
			}
			else if( m_nChecker == 7)
			{
				InsertHintData(i, j, enum_G5_Move_Direction.eG5_Move_Direction_Left );
			}
			
			return true;
		}
	
		return false;
	}

	/// <summary>
	/// Plans changing neighbours to the corner cell's own kind. A neighbour qualifies when it holds
	/// a different ordinary block on a Normal board and that kind would not complete a line around
	/// it. At least two are needed; otherwise the plan is cleared.
	/// </summary>
	public bool InverseHitCorner(int y, int x)
	{
		m_HintMgr.ClearChangeBlock();

		int _nCount = 0;

		if( y-1 >= 0 && x >= 0 && 
			 y-1 < m_nMapHintHeight && 
			 x < m_MapWidth &&
			 m_Board[y-1, x].m_eBlock != m_Board[y, x].m_eBlock &&
			 m_Board[y-1, x].m_eBlock < enum_G5_Block.eG5_Block_Max &&
			 m_Board[y-1, x].m_eBoard == enum_G5_Board.eG5_Board_Normal  &&
			 CheckDiffBlock(m_Board[y, x].m_eBlock, y-1, x))
		{
			m_HintMgr.SetChangeBlock(m_Board[y, x].m_eBlock, _nCount++, y-1, x);

		}

		if( y+1 >= 0 && x >= 0 && 
			 y+1 < m_nMapHintHeight && 
			 x < m_MapWidth &&
			 m_Board[y+1, x].m_eBlock != m_Board[y, x].m_eBlock &&
			 m_Board[y+1, x].m_eBlock < enum_G5_Block.eG5_Block_Max &&
			 m_Board[y+1, x].m_eBoard == enum_G5_Board.eG5_Board_Normal  &&
			 CheckDiffBlock(m_Board[y, x].m_eBlock, y+1, x))
		{
			m_HintMgr.SetChangeBlock(m_Board[y, x].m_eBlock, _nCount++, y+1, x);
		}

		if( y >= 0 && x+1 >= 0 && 
			y < m_nMapHintHeight && 
			x+1 < m_MapWidth &&
			m_Board[y, x+1].m_eBlock != m_Board[y, x].m_eBlock &&
			m_Board[y, x+1].m_eBlock < enum_G5_Block.eG5_Block_Max &&
			m_Board[y, x+1].m_eBoard == enum_G5_Board.eG5_Board_Normal  &&
			CheckDiffBlock(m_Board[y, x].m_eBlock, y, x+1))
		{
			m_HintMgr.SetChangeBlock(m_Board[y, x].m_eBlock, _nCount++, y, x+1);
		}

		if( y >= 0 && x-1 >= 0 && 
			y < m_nMapHintHeight && 
			x-1 < m_MapWidth &&
			m_Board[y, x-1].m_eBlock != m_Board[y, x].m_eBlock &&
			m_Board[y, x-1].m_eBlock < enum_G5_Block.eG5_Block_Max &&
			m_Board[y, x-1].m_eBoard == enum_G5_Board.eG5_Board_Normal  &&
			CheckDiffBlock(m_Board[y, x].m_eBlock, y, x-1))
		{
			m_HintMgr.SetChangeBlock(m_Board[y, x].m_eBlock, _nCount++, y, x-1);
		}

		if( _nCount < 2)
		{
			m_HintMgr.ClearChangeBlock();
			return false;
		}

		return true;
	}

	/// <summary>
	/// Visits the hint area row by row. Only ordinary, non-iced cells whose board is above Normal
	/// and at most Titanium are tried, and the first that yields a plan ends the search. Corner
	/// cells use InverseHitCorner and the others InverseHit4Dir.
	/// </summary>
	public void InverseHintBlock()
	{
		for (byte i = 0; i < m_nMapHintHeight; i++)
		{
			for (byte j = 0; j < m_nMapHintWidth; j++)
			{
				if(m_Board[i, j].m_eBlock >= enum_G5_Block.eG5_Block_Max)
				{
					continue;
				}
				if(m_Board[i, j].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
				{
					continue;
				}
				if(m_Board[i, j].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
				{
					continue;
				}
				if(m_Board[i, j].m_eBoard <= enum_G5_Board.eG5_Board_Normal)
				{
					continue;
				}

				if (IsCornerBlock(i, j))
				{
					if(InverseHitCorner(i, j))
					{
						return;
					}
				}
				else if (InverseHit4Dir(i, j))
				{
					return;
				}				
			}
		}
	}

	/// <summary>
	/// Takes the column first, then the row. Returns the first hint direction for the cell, or None
	/// for positions outside the hint area, items, ice or boards above Titanium.
	/// </summary>
	public enum_G5_Move_Direction GetValideDirection(int x, int y)
	{
		if(x < 0 || x >= m_nMapHintWidth)
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_None;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_None;
		}

		if(m_Board[y, x].m_eBlock >= enum_G5_Block.eG5_Block_Max)
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_None;
		}
		if(m_Board[y, x].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_None;
		}
		if(m_Board[y, x].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
		{
			return enum_G5_Move_Direction.eG5_Move_Direction_None;
		}

		return CheckAddHint(m_Board[y, x].m_eBlock, y, x);
	}

	/// <summary>
	/// Searches the 5 by 5 area around an iced cell, excluding the cell itself and positions
	/// outside the hint area, for a move that passes IsHintCheck in ice mode. The first one found
	/// is inserted and ice-search mode ends.
	/// </summary>
	public bool GetIceBlockHint(int i, int j)
	{
		
		for (int k = i - 2; k <= i + 2; k++)
		{
			for (int l = j - 2; l <= j + 2; l++)
			{
				if (k == i && l == j)
				{
					continue;
				}
				if (k < 0 || k >= m_nMapHintHeight || l < 0 || l >= m_nMapHintWidth)
				{
					continue;
				}
				
				enum_G5_Move_Direction eDir = CheckAddHint(m_Board[k, l].m_eBlock, k, l);
				if (eDir != enum_G5_Move_Direction.eG5_Move_Direction_None && m_bFindIceBlock)
				{
					InsertHintData(k, l, eDir);
					m_bFindIceBlockMode = false;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Ice-first hint search from the bottom row up, trying each iced cell whose board is at most
	/// Titanium with GetIceBlockHint. The flag is cleared and ice mode turned on for the search,
	/// and ice mode is off afterwards whether or not a hint was found.
	/// </summary>
	public void UpdateIceBlockHint()
	{
		m_bFindIceBlock = false;
		m_bFindIceBlockMode = true;
		for (int i = m_nMapHintHeight - 1; i >= 0; i--)
		{
			for (int j = 0; j < m_nMapHintWidth; j++)
			{
				if (m_Board[i, j].m_eLayer != enum_G5_Layer.eG5_Layer_Ice)
				{
					continue;
				}
				if (m_Board[i, j].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
				{
					continue;
				}

				if(GetIceBlockHint(i, j))
				{
					return;
				}
			}
		}
		m_bFindIceBlockMode = false;
	}

	/// <summary>
	/// Hints at items. The first item met in the scan is inserted with no direction, and scanning
	/// goes on. For each ordinary, non-iced cell with a board above Normal and at most Titanium,
	/// one neighbour is tested: the one above if the row is not 0, else below, else left, else
	/// right. An item found there is inserted and true returned. Insertions still pass the grade
	/// filter of InsertHintData.
	/// </summary>
	public bool CheckAddUseItemBlock()
	{
		bool bIsAdd = false;
		for (byte i = 0; i < m_nMapHintHeight; i++)
		{
			for (byte j = 0; j < m_nMapHintWidth; j++)
			{
				if (m_Board[i, j].m_eBlock >= enum_G5_Block.eG5_Block_Max)
				{
					if(false == bIsAdd && m_Board[i, j].m_eBlock > enum_G5_Block.eG5_Block_ItemStart && m_Board[i, j].m_eBlock < enum_G5_Block.eG5_Block_ItemEnd)
					{
						InsertHintData(i, j, enum_G5_Move_Direction.eG5_Move_Direction_None);
						bIsAdd = true;
					}
					continue;
				}
				if(m_Board[i, j].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
				{
					continue;
				}
				if(m_Board[i, j].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
				{
					continue;
				}
				if(m_Board[i, j].m_eBoard <= enum_G5_Board.eG5_Board_Normal)
				{
					continue;
				}

				// i is a byte, so i - 1 is an int that is -1 on row 0.
				if (i - 1 >= 0)
				{
					if (m_Board[i-1, j].m_eBlock > enum_G5_Block.eG5_Block_ItemStart && 
					    m_Board[i-1, j].m_eBlock < enum_G5_Block.eG5_Block_ItemEnd)
					{
						InsertHintData(i-1, j, enum_G5_Move_Direction.eG5_Move_Direction_None);
						return true;
					}
				}
				else if (i + 1 < m_nMapHintHeight)
				{
					if (m_Board[i+1, j].m_eBlock > enum_G5_Block.eG5_Block_ItemStart &&
					    m_Board[i+1, j].m_eBlock < enum_G5_Block.eG5_Block_ItemEnd)
					{
						InsertHintData(i+1, j, enum_G5_Move_Direction.eG5_Move_Direction_None);
						return true;
					}
				}
				else if (j - 1 >= 0)
				{
					if (m_Board[i, j-1].m_eBlock > enum_G5_Block.eG5_Block_ItemStart &&
					    m_Board[i, j-1].m_eBlock < enum_G5_Block.eG5_Block_ItemEnd)
					{
						InsertHintData(i, j-1, enum_G5_Move_Direction.eG5_Move_Direction_None);
						return true;
					}
				}
				else if (j + 1 < m_nMapHintWidth)
				{
					if (m_Board[i, j+1].m_eBlock > enum_G5_Block.eG5_Block_ItemStart &&
					    m_Board[i, j+1].m_eBlock < enum_G5_Block.eG5_Block_ItemEnd)
					{
						InsertHintData(i, j+1, enum_G5_Move_Direction.eG5_Move_Direction_None);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Takes the column first, then the row. True when the cell holds an ordinary, non-iced block
	/// on a board at most Titanium, and moving it in the given direction is a valid hint.
	/// </summary>
	public bool ChangeValueCheck(int x, int y, enum_G5_Move_Direction eDirectionOfDragged)
	{
		if(x < 0 || x >= m_nMapHintWidth)
		{
			return false;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return false;
		}

		if(m_Board[y, x].m_eBlock >= enum_G5_Block.eG5_Block_Max)
		{
			return false;
		}
		if(m_Board[y, x].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return false;
		}
		if(m_Board[y, x].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
		{
			return false;
		}

		if(IsValideHint(m_Board[y, x].m_eBlock, y, x, eDirectionOfDragged))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Like ChangeValueCheck, but it only rejects empty cells rather than every value from
	/// eG5_Block_Max up.
	/// </summary>
	public bool IsValideHint(int x, int y, enum_G5_Move_Direction eDirection)
	{
		if(x < 0 || x >= m_nMapHintWidth)
		{
			return false;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return false;
		}
		if(m_Board[y, x].m_eBlock == enum_G5_Block.eG5_Block_None)
		{
			return false;
		}
		if(m_Board[y, x].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return false;
		}
		if(m_Board[y, x].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
		{
			return false;
		}

		if(IsValideHint(m_Board[y, x].m_eBlock, y, x, eDirection))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Redirects a click on a cell whose board is above Titanium to a neighbour that holds a block:
	/// first the cell in the drag direction, then the diagonal on the side the pointer moved since
	/// the click. On success x and y are updated and true returned. fXLength is positive when the
	/// pointer moved right, and fYLength positive when it moved down, because Unity screen y grows
	/// upward.
	/// </summary>
	public bool IsClickBoardCorrect(ref int x, ref int y, enum_G5_Move_Direction eDirectionOfDragged, Vector3 vClickedPos)
	{
		int iTempGx;
        int iTempGy;


		if(x < 0 || x >= m_nMapHintWidth)
		{
			return false;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return false;
		}

		if(null == m_Board)
		{
			return false;
		}

		// A cell with a Titanium or lower board is left as clicked.
		if(m_Board[y, x].m_eBoard <= enum_G5_Board.eG5_Board_Titanium)
		{
			return false;
		}

		float fXLength = Input.mousePosition.x - vClickedPos.x;
		float fYLength = vClickedPos.y - Input.mousePosition.y;

		switch(eDirectionOfDragged)
		{
		case enum_G5_Move_Direction.eG5_Move_Direction_Down:
				if(y + 1 < m_nMapHintHeight)
				{
					iTempGx = x;
					iTempGy = y + 1;
                    
					// The clamps keep the probed index inside the hint area.
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						y += 1;
						return true;
					}
				}
			
				if(fXLength < 0.0f && x - 1 >= 0)
				{
					iTempGx = x - 1;
					iTempGy = y + 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						y += 1;
						x -= 1;
						return true;
					}
				}
				else if( fXLength > 0.0f && x + 1 < m_nMapHintWidth)
				{
					iTempGx = x + 1;
					iTempGy = y + 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						y += 1;
						x += 1;
						return true;
					}
				}
				break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Up:
			
				if(y - 1 >= 0)
				{
					iTempGx = x;
					iTempGy = y - 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						y -= 1;
						return true;
					}
				}
			
				if(fXLength < 0.0f && x - 1 >= 0)
				{
					iTempGx = x - 1;
					iTempGy = y - 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x -= 1;
						y -= 1;
						return true;
					}
				}
				else if( fXLength > 0.0f && x + 1 < m_nMapHintWidth)
				{
					iTempGx = x + 1;
					iTempGy = y - 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x += 1;
						y -= 1;
						return true;
					}
				}
				break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Left:

				if(x - 1 >= 0)
				{
					iTempGx = x - 1;
					iTempGy = y;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x -= 1;
						return true;
					}
				}
			
				if(fYLength < 0.0f && y - 1 >= 0 && x - 1 >= 0)
				{
					iTempGx = x - 1;
					iTempGy = y - 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x -= 1;
						y -= 1;
						return true;
					}
				}
				else if( fYLength > 0.0f && y + 1 < m_nMapHintHeight && x - 1 >= 0)
				{
					iTempGx = x - 1;
					iTempGy = y + 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x -= 1;
						y += 1;
						return true;
					}
				}
				break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Right:

				if(x + 1 < m_nMapHintWidth)
				{
					iTempGx = x + 1;
					iTempGy = y;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x += 1;
						return true;
					}
				}
			
				if(fYLength < 0.0f && y - 1 >= 0)
				{
					iTempGx = x + 1;
					iTempGy = y - 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x += 1;
						y -= 1;
						return true;
					}
				}
				else if( fYLength > 0.0f && y + 1 < m_nMapHintHeight)
				{
					iTempGx = x + 1;
					iTempGy = y + 1;
                    
					if(iTempGx >= m_nMapHintWidth)
					{
						iTempGx = m_nMapHintWidth - 1;
					}
					if(iTempGx < 0)
					{
						iTempGx = 0;
					}
					if(iTempGy >= m_nMapHintHeight)
					{
						iTempGy = m_nMapHintHeight - 1;
					}
					if(iTempGy < 0)
					{
						iTempGy = 0;
					}
					
					if(m_Board[iTempGy, iTempGx].m_eBlock != enum_G5_Block.eG5_Block_None)
					{
						x += 1;
						y += 1;
						return true;
					}
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Finds the cell's board object and its G5_Attribute_Board, then compares its screen position
	/// with the click point along the drag axis. Down is true when the board's y is greater than
	/// the click's, Up when it is smaller; Left is true when its x is greater, Right when it is
	/// smaller.
	/// </summary>
	public bool IsCrossRect(int x, int y, enum_G5_Move_Direction eDirectionOfDragged, Vector3 vClickedPos)
	{
		if(x < 0 || x >= m_nMapHintWidth)
		{
			return false;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return false;
		}

		GameObject _pChangeBlock = G5_BlockMgr.GetBoard(x, y);

		if(null == _pChangeBlock)
		{
			return false;
		}

		G5_Attribute_Board _pChangeAttributeBoard = _pChangeBlock.GetComponent<G5_Attribute_Board>();

		if(null == _pChangeAttributeBoard)
		{
			return false;
		}

		switch(eDirectionOfDragged)
		{
		case enum_G5_Move_Direction.eG5_Move_Direction_Down:
			if(_pChangeAttributeBoard.BoardScreenPos.y > vClickedPos.y)
			{
				return true;
			}
			break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Up:
			if(_pChangeAttributeBoard.BoardScreenPos.y < vClickedPos.y)
			{
				return true;
			}
			break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Left:
			if(_pChangeAttributeBoard.BoardScreenPos.x > vClickedPos.x)
			{
				return true;
			}
			break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Right:
			if(_pChangeAttributeBoard.BoardScreenPos.x < vClickedPos.x)
			{
				return true;
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Takes the column first, then the row. Positions outside the hint area are not iced.
	/// </summary>
	public bool IsLayerIce(int x, int y)
	{
		if(x < 0 || x >= m_nMapHintWidth)
		{
			return false;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return false;
		}
		if(m_Board[y, x].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Corrects a drag that does not make a move on its own, updating x, y or the direction through
	/// the refs on success.
	/// </summary>
	public bool ChangeValideClick(ref int x, ref int y, ref enum_G5_Move_Direction eDirectionOfDragged, Vector3 vClickedPos)
	{
		if(x < 0 || x >= m_nMapHintWidth)
		{
			return false;
		}
		if(y < 0 || y >= m_nMapHintHeight)
		{
			return false;
		}
		if(m_Board[y, x].m_eBlock == enum_G5_Block.eG5_Block_None)
		{
			return false;
		}
		if(m_Board[y, x].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
		{
			return false;
		}
		if(m_Board[y, x].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
		{
			return false;
		}


		// The dragged cell already works in this direction, so there is nothing to correct.
		if(IsValideHint(m_Board[y, x].m_eBlock, y, x, eDirectionOfDragged))
		{
			return false;
		}

		float fXLength = Input.mousePosition.x - vClickedPos.x;
		float fYLength = vClickedPos.y - Input.mousePosition.y;

		switch(eDirectionOfDragged)
		{
		case enum_G5_Move_Direction.eG5_Move_Direction_Down:
			// The neighbour moving back would make the same swap, so the drag already works. After
			// this come the neighbour ahead, then the side cell and diagonal on the side the
			// pointer moved, then the same cell turned sideways.
			if(ChangeValueCheck(x    , y + 1, enum_G5_Move_Direction.eG5_Move_Direction_Up))
				return false;
			
			if(ChangeValueCheck(x    , y + 1, eDirectionOfDragged))
			{
				y += 1;
				return true;
			}
		
			if(fXLength < 0.0f && ChangeValueCheck(x - 1, y    , eDirectionOfDragged))
			{
				x -= 1;
				return true;
			}
			if(fXLength < 0.0f && ChangeValueCheck(x - 1, y + 1, eDirectionOfDragged))
			{
				x -= 1;
				y += 1;
				return true;
			}
		
			if( fXLength > 0.0f &&ChangeValueCheck(x + 1, y    , eDirectionOfDragged))
			{
				x += 1;
				return true;
			}
			if( fXLength > 0.0f &&ChangeValueCheck(x + 1, y + 1, eDirectionOfDragged))
			{
				x += 1;
				y += 1;
				return true;
			}
			
			// Only vertical drags fall back to turning the same cell Left or Right.
			if(fXLength < 0.0f && ChangeValueCheck(x    , y    , enum_G5_Move_Direction.eG5_Move_Direction_Left))
			{
				eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Left;
				return true;
			}
			if( fXLength > 0.0f && ChangeValueCheck(x    , y    , enum_G5_Move_Direction.eG5_Move_Direction_Right))
			{
				eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Right;
				return true;
			}
			break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Up:
			if(ChangeValueCheck(x    , y - 1, enum_G5_Move_Direction.eG5_Move_Direction_Down))
				return false;
			
			if(ChangeValueCheck(x    , y - 1, eDirectionOfDragged))
			{
				y -= 1;
				return true;
			}
		
			if(fXLength < 0.0f && ChangeValueCheck(x - 1, y    , eDirectionOfDragged))
			{
				x -= 1;
				return true;
			}
			if(fXLength < 0.0f && ChangeValueCheck(x - 1, y - 1, eDirectionOfDragged))
			{
				x -= 1;
				y -= 1;
				return true;
			}
		
			if( fXLength > 0.0f &&ChangeValueCheck(x + 1, y    , eDirectionOfDragged))
			{
				x += 1;
				return true;
			}
			if( fXLength > 0.0f &&ChangeValueCheck(x + 1, y - 1, eDirectionOfDragged))
			{
				x += 1;
				y -= 1;
				return true;
			}
			
			if(fXLength < 0.0f && ChangeValueCheck(x    , y    , enum_G5_Move_Direction.eG5_Move_Direction_Left))
			{
				eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Left;
				return true;
			}
			if( fXLength > 0.0f && ChangeValueCheck(x    , y    , enum_G5_Move_Direction.eG5_Move_Direction_Right))
			{
				eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Right;
				return true;
			}
			break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Left:
			if(ChangeValueCheck(x - 1    , y, enum_G5_Move_Direction.eG5_Move_Direction_Right))
				return false;
			
			if(ChangeValueCheck(x - 1    , y, eDirectionOfDragged))
			{
				x -= 1;
				return true;
			}
		
			if(fYLength < 0.0f && ChangeValueCheck(x    , y - 1, eDirectionOfDragged))
			{
				y -= 1;
				return true;
			}
			if(fYLength < 0.0f && ChangeValueCheck(x - 1, y - 1, eDirectionOfDragged))
			{
				y -= 1;
				x -= 1;
				return true;
			}
		
			if( fYLength > 0.0f &&ChangeValueCheck(x    , y + 1, eDirectionOfDragged))
			{
				y += 1;
				return true;
			}
			if( fYLength > 0.0f &&ChangeValueCheck(x - 1, y + 1, eDirectionOfDragged))
			{
				x -= 1;
				y += 1;
				return true;
			}
			break;
		case enum_G5_Move_Direction.eG5_Move_Direction_Right:
			if(ChangeValueCheck(x + 1    , y, enum_G5_Move_Direction.eG5_Move_Direction_Left))
				return false;
			
			if(ChangeValueCheck(x + 1    , y, eDirectionOfDragged))
			{
				x += 1;
				return true;
			}
			
			if(fYLength < 0.0f && ChangeValueCheck(x    , y - 1, eDirectionOfDragged))
			{
				y -= 1;
				return true;
			}
			if(fYLength < 0.0f && ChangeValueCheck(x + 1, y - 1, eDirectionOfDragged))
			{
				x += 1;
				y -= 1;
				return true;
			}
			
			if(fYLength > 0.0f && ChangeValueCheck(x    , y + 1, eDirectionOfDragged))
			{
				y += 1;
				return true;
			}
			if( fYLength > 0.0f &&ChangeValueCheck(x + 1, y + 1, eDirectionOfDragged))
			{
				x += 1;
				y += 1;
				return true;
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Scans from the bottom row up and adds a hint for each ordinary, non-iced cell with a board
	/// at most Titanium that has a move. InsertHintData keeps only rising grades. The scan stops
	/// once a move is found on a Titanium-board cell.
	/// </summary>
	public void CheckNormalHintBlock()
	{
        for (int i = m_nMapHintHeight - 1; i >= 0; i--)
		{
			for (byte j = 0; j < m_nMapHintWidth; j++)
			{
				if(m_Board[i, j].m_eBlock >= enum_G5_Block.eG5_Block_Max)
				{
					continue;
				}
				
				if(m_Board[i, j].m_eLayer == enum_G5_Layer.eG5_Layer_Ice)
				{
					continue;
				}
				
				if(m_Board[i, j].m_eBoard > enum_G5_Board.eG5_Board_Titanium)
				{
					continue;
				}

				enum_G5_Move_Direction eDir = CheckAddHint(m_Board[i, j].m_eBlock, i, j);
				
				if(enum_G5_Move_Direction.eG5_Move_Direction_None != eDir)
				{
					InsertHintData(i, j, eDir);
					
					if(m_Board[i, j].m_eBoard == enum_G5_Board.eG5_Board_Titanium)
					{
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the hint list. The hint area is reset to the map size, or to 8 by 8 in Nonstop
	/// mode, and the last grade to -1 so the first hint is accepted. Ice hints come first when the
	/// stage's hint mode is 1. If none are found, normal hints follow; if their best grade is below
	/// 1, item hints; and if still nothing and the stage allows auto change, a block-change plan.
	/// SetTotalHints completes the list.
	/// </summary>
	public void UpdateCaculationHint(int nCaller)
	{
		m_nMapHintHeight = m_MapHeight;
		m_nMapHintWidth  = m_MapWidth;

		if(GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop)
		{
			m_nMapHintHeight = 8;
			m_nMapHintWidth  = 8;
		}

		m_HintMgr.IsExistItem = false;

		m_HintMgr.Init();
		m_HintMgr.TotalHintList.Clear();
		m_nLastBoardGrade = -1;	
		
		if (1 == GlobalMyInfo.m_StageData.btHintMode  )
		{
			UpdateIceBlockHint();
		}

		if(0 == m_HintMgr.TotalHintList.Count)
		{
			CheckNormalHintBlock();

			bool IsFindItem = false;
			if(m_nLastBoardGrade < 1)
			{
				IsFindItem = CheckAddUseItemBlock();
			}
			if( m_nLastBoardGrade < 1 && 
			   1 == GlobalMyInfo.m_StageData.btHintAutoChangeMode &&
			   !IsFindItem )
			{
				InverseHintBlock();
			}
		}
		m_HintMgr.SetTotalHints();		
	}
	
	public int GetTotalHintCount()
	{
		return m_HintMgr.TotalHintCount;
	}
	
	public int GetCurrentHintCount()
	{
		return m_HintMgr.CurrentHintCount;
	}
	
	public bool IsNoMove()
	{
		return m_HintMgr.IsNoMove();
	}
	
	public HintData GetHint()
	{
		return m_HintMgr.GetHint();
	}

	public List<HintData> GetCurrentHint()
	{
		return m_HintMgr.GetCurrentHints();
	}
	
	/// <summary>
	/// Resets the combo and adds up the cells of every board grade strictly between None and Max
	/// into m_TotalBoardCount, which MakeRegenBlock needs.
	/// </summary>
	public void InitCount()
	{
        m_CurrentComboCount = 0;
		m_TotalBoardCount = 0;

		for (int i = ((int)enum_G5_Board.eG5_Board_None + 1); i < (int)enum_G5_Board.eG5_Board_Max; i++)
		{
			int j = CountOfBoard((enum_G5_Board)i);
			if (j != 0)
			{
				m_TotalBoardCount += j;
			}
		}
	}

	/// <summary>
	/// Dungeon counterpart of Init. It also allocates m_NextBoard_DG, sends an error notice if the
	/// item second-value script cannot be read, turns dungeon mode on, and starts at stage 1 with
	/// an empty meter. SetMapBlockType_DG must run before SetBoardDataByMap_DG, for the same reason
	/// as in Init.
	/// </summary>
	public void Init_DG()
	{
		m_G5Map = ST<G5Map_Tool>.inst();
		m_MapHeight = m_G5Map.m_MapHeight;
		m_MapWidth  = m_G5Map.m_MapWidth;
		
		m_Board 				= new G5_Board[m_MapHeight, m_MapWidth];
		m_MixBoard 				= new G5_Board[m_MapHeight, m_MapWidth];
		m_NextBoard_DG			= new G5_Board[m_MapHeight, m_MapWidth];
		
		m_ExplosionCount = new POINT[m_MapHeight*m_MapWidth];
		for (int i = 0; i < m_MapHeight*m_MapWidth; i++)
		{
			m_ExplosionCount[i] = new POINT();
		}
		
		m_ExplosionCount2 = new POINT[100];
		for(int i = 0; i < 100; i++)
		{
			m_ExplosionCount2[i] = new POINT();
		}

		m_BoardSwap       = new G5_BoardMove();
		m_BoardSwapTarget = new G5_BoardMove();
		m_BoardExplosion  = new G5_BoardExplosion();
		m_CheckBoardExplosion = new G5_BoardExplosion();

		for (int i = 0; i < m_MapHeight; i++)
		{
			for (int j = 0; j < m_MapWidth; j++)
			{
				m_Board[i,j] 				= new G5_Board();
				m_MixBoard[i,j] 			= new G5_Board();
				m_NextBoard_DG[i,j]			= new G5_Board();
				m_Board[i,j].Init();
			}
		}

		m_ItemManager = ST<G5_Item_Manager>.inst();
		m_HintMgr = new HintMgr();
		m_Debug_RegenQ = new Queue<int>();
		m_MapPattern  = Random.Range( 0, 7 );
		SetMapBlockType_DG();
		
		ST<G5_Score_Manager> . inst().Init() ;
		m_ItemManager.ResetCount() ;
		if( !m_ItemManager.GetItemSecondValueScript() )
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ThrowItemSceond_Value Access Error");
		}

		m_BoardExplosion.ProbabilityInit();
		m_BonusCrash_ComboCount = DataManager.GetBalanceData().BonusCrash_ComboCount;
		m_IsDungeonMode = true;
		m_ClearMeter_DG = 0;
		m_PresentStage_DG = 1;
		
		SetBoardDataByMap_DG();
	}

	/// <summary>
	/// Draws a new pattern, takes the block type and kind count from the next map, and advances the
	/// stage number.
	/// </summary>
	public void Init_For_GoNextStage_DG()
	{
		m_MapPattern  = Random.Range( 0, 7 );
		SetMapBlockType_ByNextStage_DG();
		m_PresentStage_DG++;
	}
	
	/// <summary>
	/// Like SetBoardDataByMap, but fills only the first m_BackContinueLineWidth columns from the
	/// current map; the rest come from the next board.
	/// </summary>
	public void SetBoardData_DG()
	{		
		for(int i = 0; i < m_MapHeight; ++i)
		{
			for(int j = 0; j < ST<G5_Global>.inst().m_BackContinueLineWidth; ++j)
			{
				if(m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data == G5_FIRST_CREATE_BLOCK_DATA.NONE_INSTALL)
				{
					continue;
				}
				G5_Board pBoard = new G5_Board();
				switch(m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data)
				{
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_IMPOSSIBLE:
					pBoard.Set(
								(enum_G5_Install)m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)m_G5Map.m_Block_Data[i,j].m_g5_block_board_data,
								(enum_G5_Layer)m_G5Map.m_Block_Data[i,j].m_g5_block_attribute_data,
								enum_G5_Block.eG5_Block_None,
								false,
								false,
								false);
					break;
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_POSSIBLE:
					pBoard.Set(
								(enum_G5_Install)m_G5Map.m_Block_Data[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)m_G5Map.m_Block_Data[i,j].m_g5_block_board_data,
								(enum_G5_Layer)m_G5Map.m_Block_Data[i,j].m_g5_block_attribute_data,
								(enum_G5_Block)m_G5Map.GetPattern(m_MapBlockType, m_MapPattern, i,j),
								false,
								false,
								false);
					break;
				default:
					break;
				}
				
				SetBoard(j, i, ref pBoard);
			}
		}
	}
	
	/// <summary>
	/// Builds m_NextBoard_DG from the next map's cells. Its m_TotalFieldWidth_DG columns are
	/// written shifted right by m_FrontContinueLineWidth, with blocks from the next map's block
	/// type and the current pattern. NONE_INSTALL cells are not skipped here and receive a default
	/// board.
	/// </summary>
	public void SetNextBoardData_ByNextMap_DG()
	{
		int temp = (int)DataManager.GetMapData_DG(GlobalMyInfo.m_NextMapCode_DG).MapBlockType;
		int next_board_width = 0;
		for(int i = 0; i < m_MapHeight; ++i)
		{
			for(int j = 0; j < ST<G5_Global>.inst().m_TotalFieldWidth_DG ; ++j)
			{
				G5_Board pBoard = new G5_Board();
				next_board_width = j + ST<G5_Global>.inst().m_FrontContinueLineWidth ;
				switch(m_G5Map.m_Block_Data_Next[i,j].m_g5_first_create_block_data)
				{
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_IMPOSSIBLE:
					pBoard.Set(
								(enum_G5_Install)m_G5Map.m_Block_Data_Next[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)m_G5Map.m_Block_Data_Next[i,j].m_g5_block_board_data,
								(enum_G5_Layer)m_G5Map.m_Block_Data_Next[i,j].m_g5_block_attribute_data,
								enum_G5_Block.eG5_Block_None,
								false,
								false,
								false);
					break;
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_POSSIBLE:
					pBoard.Set(
								(enum_G5_Install)m_G5Map.m_Block_Data_Next[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)m_G5Map.m_Block_Data_Next[i,j].m_g5_block_board_data,
								(enum_G5_Layer)m_G5Map.m_Block_Data_Next[i,j].m_g5_block_attribute_data,
								(enum_G5_Block)m_G5Map.GetPattern_Next(temp, m_MapPattern, i,j),
								false,
								false,
								false);
					break;
				default:
					break;
				}
				
				SetNextBoard(next_board_width, i, ref pBoard);
			}
		}
	}
	
	/// <summary>
	/// Scrolls to the next dungeon stage, and the order matters. The present board's trailing
	/// columns are copied to the front of the next board first, then the whole next board becomes
	/// the present one, so the new stage begins with the old one's ending. Map codes then advance,
	/// both maps load, the new next board is built, and its front columns are copied onto the
	/// present board's tail.
	/// </summary>
	public void GoNextStage_DG()
	{
		Init_For_GoNextStage_DG();
		Set_NextBoard_ContinueFirstLine();
		Set_PresentBoard_ByNextBoard();
		GlobalMyInfo.CurrentMapCode =GlobalMyInfo.m_NextMapCode_DG;
		GlobalMyInfo.m_NextMapCode_DG = DataManager.GetNextMapCode_ByStage_DG(m_PresentStage_DG+1);

		m_G5Map.Load_PresentMap_DG(
			DataManager.GetMapData_DG(GlobalMyInfo.CurrentMapCode).M_strMapFile );
		m_G5Map.Load_NextMap_DG(
			DataManager.GetMapData_DG(GlobalMyInfo.m_NextMapCode_DG).M_strMapFile );
		SetNextBoardData_ByNextMap_DG();
		Set_PresentBoard_ContinueLastLine();
	}

	/// <summary>
	/// Copies m_ShowLineCount_Back columns, starting at m_FrontContinueLineWidth of the next board,
	/// into the present board starting at m_BackContinueLineWidth.
	/// </summary>
	void Set_PresentBoard_ContinueLastLine()
	{
		G5_Board pBoard = new G5_Board();
		for(int i = 0; i < m_MapHeight; ++i)
		{
			for(int j = 0; j < ST<G5_Global>.inst().m_ShowLineCount_Back; ++j)
			{
				int present_board_width = j + ST<G5_Global>.inst().m_BackContinueLineWidth; 
				int next_board_width = j + ST<G5_Global>.inst().m_FrontContinueLineWidth; 
				
				pBoard = m_NextBoard_DG[i,next_board_width];
				SetBoard(present_board_width, i, ref pBoard);
				pBoard = m_NextBoard_DG[i,next_board_width];
				SetBoard(present_board_width, i, ref pBoard);
			}
		}
	}

	/// <summary>
	/// Copies the present columns from m_TotalFieldWidth_DG up to G5_Global.m_TotalCountWidth into
	/// the next board, starting at column 0.
	/// </summary>
	void Set_NextBoard_ContinueFirstLine()
	{
		G5_Board pBoard = new G5_Board();
		for(int i = 0; i < m_MapHeight; ++i)
		{
			for(int j = ST<G5_Global>.inst().m_TotalFieldWidth_DG ; j < G5_Global.m_TotalCountWidth ; ++j)
			{
				int present_board_width = j; 
				int next_board_width = j - ST<G5_Global>.inst().m_TotalFieldWidth_DG; 
				
				pBoard = m_Board[i,present_board_width];
				SetNextBoard(next_board_width, i, ref pBoard);
				pBoard = m_Board[i,present_board_width];
				SetNextBoard(next_board_width, i, ref pBoard);
			}
		}
	}

	/// <summary>
	/// Initial dungeon layout: present columns from the current map, the next board from the next
	/// map, then the present board's tail from the next board.
	/// </summary>
	void SetBoardDataByMap_DG()
	{
		SetBoardData_DG();
		SetNextBoardData_ByNextMap_DG();
		Set_PresentBoard_ContinueLastLine();
	}
	
	/// <summary>
	/// Copies every cell of the next board into the present board through SetBoard, keeping the
	/// present cell objects.
	/// </summary>
	void Set_PresentBoard_ByNextBoard()
	{
		G5_Board pBoard = new G5_Board();
		for(int i = 0; i < m_MapHeight; ++i)
		{
			for(int j = 0; j < m_MapWidth; ++j)
			{
				pBoard = m_NextBoard_DG[i,j];
				SetBoard(j, i, ref pBoard);
			}
		}
	}
	
	/// <summary>
	/// Counterpart of SetBoard for m_NextBoard_DG, with the same column-first argument order and
	/// the same handling of the explosion flags.
	/// </summary>
	public void SetNextBoard(int _Width, int _Height, ref G5_Board _pBoard)
	{
		if (!G5_Define.G5_BOARD_POS(_Height, _Width))
		{
			return;
		}

		if (null == _pBoard)
		{
			return;
		}

		m_NextBoard_DG[_Height, _Width].Set(_pBoard.m_eInstall, 
												   _pBoard.m_eBoard, 
												   _pBoard.m_eLayer, 
												   _pBoard.m_eBlock,
												   false,//m_bExplosion
												   false, //m_bIceExplosion,
												   _pBoard.m_bEmpty);
		m_NextBoard_DG[_Height, _Width].m_bExplosion = _pBoard.m_bExplosion;
	}
	
	/// <summary>
	/// Counts columns that have no Normal, Iron or Titanium board left. On stage 1 every column
	/// counts and the meter equals that number. On later stages only columns from
	/// m_FrontContinueLineWidth on count, and the meter is (stage - 1) * 5 + cleared columns +
	/// m_FrontContinueLineWidth; stage 3 with 4 cleared columns and a front width of 2 gives 16.
	/// The result is capped at 9999.
	/// </summary>
	public void CalculationClearMeter_DG()
	{
		int iScore = 0 ;
		bool _IsTrue = false;
		if(1 == m_PresentStage_DG)
		{
			for(int i = 0; i < m_MapWidth; ++i)
			{
				// A column counts only if this loop ends without meeting an uncleared board.
				for(int j = 0; j < m_MapHeight; ++j)
				{
					if(enum_G5_Board.eG5_Board_Iron != m_Board[j,i].m_eBoard &&
					   enum_G5_Board.eG5_Board_Titanium != m_Board[j,i].m_eBoard &&
					   enum_G5_Board.eG5_Board_Normal != m_Board[j,i].m_eBoard )
					{
						_IsTrue = true;
						continue;
					}
					_IsTrue = false;
					break;
				}

				if(_IsTrue)
				{
					++iScore;
				}
			}
			m_ClearMeter_DG = (m_PresentStage_DG-1) * 5 + iScore ;
		}
		else
		{
			for(int i = ST<G5_Global>.inst().m_FrontContinueLineWidth; i < m_MapWidth ; ++i)
			{
				for(int j = 0; j < m_MapHeight; ++j)
				{
					if(enum_G5_Board.eG5_Board_Iron != m_Board[j,i].m_eBoard &&
					   enum_G5_Board.eG5_Board_Titanium != m_Board[j,i].m_eBoard &&
					   enum_G5_Board.eG5_Board_Normal != m_Board[j,i].m_eBoard )
					{
						_IsTrue = true;
						continue;
					}
					_IsTrue = false;
					break;
				}
				
				if(_IsTrue)
				{
					++iScore;
				}
			}
			m_ClearMeter_DG = (m_PresentStage_DG-1) * 5 + iScore + ST<G5_Global>.inst().m_FrontContinueLineWidth;
		}

		if(m_ClearMeter_DG > 9999)
		{
			m_ClearMeter_DG = 9999;
		}
	}

	/// <summary>
	/// Fills m_MixBoard from pattern m_MapPattern with block type 0. Where the pattern puts an
	/// item, the current board's block is used instead.
	/// </summary>
	public void InitMixBoard()
	{
		for (int i = 0; i < m_MapHeight; i++)
		{
			for(int j = 0; j < m_MapWidth; ++j)
			{
				if(ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_first_create_block_data == G5_FIRST_CREATE_BLOCK_DATA.NONE_INSTALL)
				{
					continue;
				}
				G5_Board pBoard = new G5_Board();	
				enum_G5_Block tempData = (enum_G5_Block)ST<G5Map_Tool>.inst().GetPattern(0, m_MapPattern, i, j);
				if( (int)enum_G5_Block.eG5_Block_ItemStart < (int)tempData && (int)tempData < (int)enum_G5_Block.eG5_Block_ItemEnd )
				{
					tempData = m_Board[i, j].m_eBlock;
				}
				
				switch(ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_first_create_block_data)
				{
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_IMPOSSIBLE:
					pBoard.Set(
								(enum_G5_Install)ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_block_board_data,
								(enum_G5_Layer)ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_block_attribute_data,
								enum_G5_Block.eG5_Block_None,
								false,
								false,
								false);
					break;
				case G5_FIRST_CREATE_BLOCK_DATA.INSTALL_POSSIBLE:
					pBoard.Set(
								(enum_G5_Install)ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_first_create_block_data,
								(enum_G5_Board)ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_block_board_data,
								(enum_G5_Layer)ST<G5Map_Tool>.inst().m_Block_Data[i,j].m_g5_block_attribute_data,
								tempData,
								false,
								false,
								false);
					break;
				default:
					break;
				}
				
				SetMixBoard(j, i, ref pBoard);
			}
		}
	}

	/// <summary>
	/// Reads the block type of the current map, from the multiplayer table in Multi mode. Type 0
	/// takes the map tool's m_TypeA kind count and type 1 m_TypeB; other types leave
	/// m_BlockSortCount unchanged.
	/// </summary>
	public void SetMapBlockType()
	{
		if(GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi )
		{
			m_MapBlockType = (int)DataManager.GetMapData_Multi(GlobalMyInfo.m_StageData.CurrentMapCode).MapBlockType;
		}
		else
		{
			m_MapBlockType = (int)DataManager.GetMapData(GlobalMyInfo.m_StageData.CurrentMapCode).MapBlockType;
		}

		if(m_MapBlockType == 0)
		{
			m_BlockSortCount = m_G5Map.m_TypeA;
		}
		else
		if(m_MapBlockType == 1)
		{
			m_BlockSortCount = m_G5Map.m_TypeB;
		}
	}

	public void SetMapBlockType_DG()
	{
		m_MapBlockType = (int)DataManager.GetMapData_DG(GlobalMyInfo.CurrentMapCode).MapBlockType;

		if(m_MapBlockType == 0)
		{
			m_BlockSortCount = m_G5Map.m_TypeA;
		}
		else
		if(m_MapBlockType == 1)
		{
			m_BlockSortCount = m_G5Map.m_TypeB;
		}
	}

	/// <summary>
	/// Same selection from the next dungeon map, using the map tool's counts for the next map.
	/// </summary>
	public void SetMapBlockType_ByNextStage_DG()
	{
		m_MapBlockType = (int)DataManager.GetMapData_DG(GlobalMyInfo.m_NextMapCode_DG).MapBlockType;

		if(m_MapBlockType == 0)
		{
			m_BlockSortCount = m_G5Map.m_TypeA_Next;
		}
		else
		if(m_MapBlockType == 1)
		{
			m_BlockSortCount = m_G5Map.m_TypeB_Next;
		}
	}
	
	public bool IsChangeBlock()
	{
		return m_HintMgr.IsChangeBlock();
	}
	
	public CChangeBlockData[] GetAutoChangeBlock()
	{
		return m_HintMgr.ChangeBlockList;
	}

	/// <summary>
	/// Queue for guide commands. It must be set through SetCommandList before any call that can
	/// open a guide, such as BoardExplosion or CheckBoard.
	/// </summary>
	public	CommandList		m_pCommandList;	
	public void SetCommandList(ref CommandList _pCommandList)
	{
		m_pCommandList = _pCommandList;
	}

	/// <summary>
	/// True when the map has more than 8 rows or more than 10 columns; a 9 by 10 map scrolls, an 8
	/// by 10 map does not.
	/// </summary>
	public bool IsScrollMap()
	{
		if(m_MapHeight > 8 || m_MapWidth > 10) return true;
		return false;
	}

}
