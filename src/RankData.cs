/*
 * Plain record of one ranking entry; the constructor runs Clear, so new entries start with rank -1
 * and empty strings.
 */
using UnityEngine;

public class RankData
{
	public long		m_MemberNo;
	public string	m_strName;
	public int		m_nRank;
	public int		m_nScore;
	public string	m_strImagePath;
	
	public RankData()
	{
		Clear();
	}
	
	public void Clear()
	{
		m_MemberNo		= 0;
		m_strName		= string.Empty;
		m_nRank			= -1;
		m_nScore		= 0;
		m_strImagePath	= string.Empty;
	}
}
