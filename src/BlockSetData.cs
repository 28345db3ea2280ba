/*
 * Holds a code and a fixed six-slot array of unsigned values.
 */
using UnityEngine;

public class BlockSetData
{
	public uint			m_code;		
	public	uint[]		m_List;

	public BlockSetData()
	{
		m_List = new uint[6];
	}
}
