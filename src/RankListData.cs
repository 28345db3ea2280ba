/*
 * Holds the widgets that show one ranking row; Clear drops all references, while ClearUIText only
 * blanks the three text widgets.
 */
using UnityEngine;

public class RankListData
{
	public long			m_MemberNo;
	public SpriteText	m_Name;
	public SpriteText	m_Rank;
	public SpriteText	m_Score;
	public WebImageLoader m_Photo;
	
	public RankListData()
	{
		Clear();
	}
	
	~RankListData()
	{
		Clear();
	}
	
	public void Clear()
	{
		m_MemberNo = -1;
		m_Name		= null;
		m_Rank		= null;
		m_Score		= null;
		m_Photo		= null;
	}
	
	/// <summary>
	/// Needs the widgets assigned, since after Clear they are null.
	/// </summary>
	public void ClearUIText()
	{
		m_Name.Text = string.Empty;
		m_Score.Text = string.Empty;
		m_Rank.Text = string.Empty;
	}
}
