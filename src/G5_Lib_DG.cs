public partial class G5_Lib
{
	/// <summary>
	/// Nonstop version of InitMixBoard. The columns before m_BackContinueLineWidth come from the
	/// present map, which from the second stage on starts after the m_FrontContinueLineWidth columns
	/// carried over from the map before; the columns after them come from the next map. Carried-over
	/// columns have no map loaded any more, so they get no mix block and BlocksMix picks one at
	/// random.
	/// </summary>
	public void InitMixBoard_DG()
	{
		G5_Global tGlobal = ST<G5_Global>.inst();
		int nFront = (1 == m_PresentStage_DG) ? 0 : tGlobal.m_FrontContinueLineWidth;

		for (int i = 0; i < m_MapHeight; i++)
		{
			for(int j = 0; j < m_MapWidth; ++j)
			{
				G5_BLOCK_DATA tData;
				enum_G5_Block tempData;
				if( j >= tGlobal.m_BackContinueLineWidth )
				{
					int nNext = j - tGlobal.m_BackContinueLineWidth;
					tData = m_G5Map.m_Block_Data_Next[i, nNext];
					tempData = (enum_G5_Block)m_G5Map.GetPattern_Next(0, m_MapPattern, i, nNext);
				}
				else if( j >= nFront )
				{
					tData = m_G5Map.m_Block_Data[i, j - nFront];
					tempData = (enum_G5_Block)m_G5Map.GetPattern(0, m_MapPattern, i, j - nFront);
				}
				else
				{
					m_MixBoard[i, j].Init();
					continue;
				}

				if(tData.m_g5_first_create_block_data == G5_FIRST_CREATE_BLOCK_DATA.NONE_INSTALL)
				{
					continue;
				}
				if( (int)enum_G5_Block.eG5_Block_ItemStart < (int)tempData && (int)tempData < (int)enum_G5_Block.eG5_Block_ItemEnd )
				{
					tempData = m_Board[i, j].m_eBlock;
				}

				// A cell without a block in the map (INSTALL_IMPOSSIBLE) gets none.
				if( G5_FIRST_CREATE_BLOCK_DATA.INSTALL_POSSIBLE != tData.m_g5_first_create_block_data )
				{
					tempData = enum_G5_Block.eG5_Block_None;
				}

				G5_Board pBoard = new G5_Board();
				pBoard.Set(
							(enum_G5_Install)tData.m_g5_first_create_block_data,
							(enum_G5_Board)tData.m_g5_block_board_data,
							(enum_G5_Layer)tData.m_g5_block_attribute_data,
							tempData,
							false,
							false,
							false);
				SetMixBoard(j, i, ref pBoard);
			}
		}
	}
}
