/*
 * Control that draws one texture over its rectangle and never consumes mouse input; SetTexture
 * swaps the image by loading the path that TextureNameToFullPath builds from Resources.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Static : Control 
{
	public Texture2D	m_Texture;	
	
	void	OnGUI()
	{
		if( !m_Visible )	return;
		
		GUI.depth = m_CurDepth;

		if( m_Texture )
		{
			if( m_FastButNoClip )
			{
				if( Event.current.type == EventType.Repaint )
				{
					Graphics.DrawTexture(m_rcScreen, m_Texture);
				}
			}
			else
			{
				GUI.DrawTexture(m_rcScreen, m_Texture);
			}
		}
	}
	
	public void	SetTexture( string strTexture )
	{
		string strFullPath = TextureNameToFullPath(strTexture);
		// If nothing is found the texture becomes null and OnGUI draws nothing.
		m_Texture = (Texture2D)Resources.Load(strFullPath);	
	}
	
	protected override bool	MyMouseProc()
	{
		return false;
	}
}
