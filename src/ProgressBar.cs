/*
 * Control that draws a background texture plus a progress texture filling the fraction m_Rate of
 * its rectangle, from the bottom up when vertical or from the left when horizontal.
 * CalcProgressRect works out both the fill rectangle on screen and the matching texture
 * sub-rectangle. It runs again after Init, RecalcRect and SetRate so the fill follows m_rcScreen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ProgressBar : Control 
{
	public Texture2D	m_TextureBack;
	public Texture2D	m_TextureProgress;
	public float		m_Rate = 1;
	public bool			m_Vertical = true;
	
	/// <summary>
	/// Screen area of the fill; m_rcTexRect holds the matching normalized texture coordinates,
	/// starting at 0,0.
	/// </summary>
	private Rect		m_rcProgress = new Rect();
	private Rect		m_rcTexRect = new Rect();

	void	OnGUI()
	{
		if( !m_Visible )	return;
		
		GUI.depth = m_CurDepth;

		if( m_TextureBack )
		{
			GUI.DrawTexture(m_rcScreen, m_TextureBack);
		}
		if( m_TextureProgress && Event.current.type == EventType.Repaint )
		{

			if( m_Vertical )
			{
				// The four zero borders turn off border slicing, so the texture is simply cropped.
				Graphics.DrawTexture(m_rcProgress, m_TextureProgress, m_rcTexRect, 0, 0, 0, 0 );
			}
			else
			{
				Graphics.DrawTexture(m_rcProgress, m_TextureProgress, m_rcTexRect, 0, 0, 0, 0 );
			}

			
		}
	}
	
	public void		SetRate( float fRate )
	{
		if( m_Rate == fRate )	return;
		m_Rate = fRate;
		
		// The stored rate is clamped to the range 0 to 1.
		if( m_Rate < 0 )		m_Rate = 0;
		else if( m_Rate > 1 )	m_Rate = 1;
		
		CalcProgressRect();
	}
	
	public void		CalcProgressRect()
	{
		if( m_Vertical )
		{
			m_rcProgress.xMin = m_rcScreen.xMin;
			// Example: a rectangle at y 100 with height 200 and a rate of 0.25 gives a fill from y
			// 250 to 300, the bottom quarter.
			m_rcProgress.yMin = m_rcScreen.yMin + (1-m_Rate)*m_rcScreen.height;
			m_rcProgress.xMax = m_rcProgress.xMin + m_rcScreen.width;
			m_rcProgress.yMax = m_rcProgress.yMin + m_Rate*m_rcScreen.height;
			
			m_rcTexRect.xMax = 1;
			// Texture coordinates start at the bottom, so a v range of 0 to the rate shows the
			// lower part of the image, matching the fill.
			m_rcTexRect.yMax = m_Rate;
		}
		else
		{
			m_rcProgress.xMin = m_rcScreen.xMin;
			m_rcProgress.yMin = m_rcScreen.yMin;
			m_rcProgress.xMax = m_rcProgress.xMin + m_rcScreen.width*m_Rate;
			m_rcProgress.yMax = m_rcProgress.yMin + m_rcScreen.height;
			
			// Horizontally, the left part of the image is shown.
			m_rcTexRect.xMax = m_Rate;
			m_rcTexRect.yMax = 1;
		}
	}
	
	public override void Init( BaseWindow ParentWindow )
	{
		base.Init(ParentWindow);
		CalcProgressRect();
	}
	
	public override void RecalcRect( BaseWindow ParentWindow )
	{
		base.RecalcRect(ParentWindow);
		CalcProgressRect();
	}

}
