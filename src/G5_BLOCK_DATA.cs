/*
 * A value type grouping a block's first-creation, board and attribute settings. Init resets all
 * three to their none or unselected values.
 */
using UnityEngine;

public struct G5_BLOCK_DATA
{
	public G5_FIRST_CREATE_BLOCK_DATA	m_g5_first_create_block_data;				// 처음 블럭 생성 속성
	public G5_BLOCK_BOARD_DATA			m_g5_block_board_data;
	public G5_BLOCK_ATTRIBUTE_DATA		m_g5_block_attribute_data;
	
	public void Init()
	{
		m_g5_first_create_block_data	= G5_FIRST_CREATE_BLOCK_DATA.NONE_INSTALL;		// 처음 블럭 생성 속성
		m_g5_block_board_data			= G5_BLOCK_BOARD_DATA.NONE_SELECT_BOARD;
		m_g5_block_attribute_data		= G5_BLOCK_ATTRIBUTE_DATA.NONE_SELECT_ATTRIBUTE;
	}
}
