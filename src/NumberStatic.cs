/*
 * Control that draws an integer as a row of digit images. Init loads the ten digit textures from
 * the name of the zero texture. SetNumber then rebuilds the list of elements: an optional minus
 * sign, zero padding up to m_DigitCount, a comma every three digits. It also places their
 * rectangles inside m_rcScreen according to m_Align, and OnGUI just draws those stored rectangles.
 * The rectangles are computed only in Reset, so they don't follow a later RecalcRect until
 * SetNumber runs again.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class NumberStatic : Control
{
	class NumberElement
	{
		public Texture2D	m_Texture;
		public Rect			m_rcScreen = new Rect();
	}
	
	public int	m_Number;
	public int	m_DigitCount;
	public int	m_DigitDistance;
	public Texture2D	m_CommaTexture;
	public Texture2D	m_MinusTexture;
	public Texture2D	m_NumberTexture0;
	
	/// <summary>
	/// Index i holds the image for digit i.
	/// </summary>
	private Texture2D[]	m_NumberTexture = new Texture2D[10];
	private List<NumberElement>m_lstElement = new List<NumberElement>();
	private int			m_nNumberTextureHeight;
	private int			m_nTotalWidth;
	
	public override void	Init( BaseWindow ParentWindow )
	{
		base.Init(ParentWindow);
		// Without a zero texture nothing is loaded and no elements are built.
		if( m_NumberTexture0 == null )	return;
		m_NumberTexture[0] = m_NumberTexture0;
		string strTexture =  TextureNameToFullPath(m_NumberTexture0.name);
		// Drops the last character of the path, so a zero texture named "num@n_0" gives the stem
		// "UI_Data/num/num@n_" and digits 1 to 9 load from "...n_1" to "...n_9".
		strTexture = strTexture.Substring( 0, strTexture.Length-1 );
		for( int i = 1; i < 10; i++ )
		{
			string strFullName = strTexture + i;
			m_NumberTexture[i] = (Texture2D)Resources.Load( strFullName );
		}
		m_nNumberTextureHeight = m_NumberTexture[0].height;
		SetNumber(m_Number);
	}
	
	public void	SetNumber( int nNumber )
	{
		m_Number = nNumber;
		Reset();
	}
	
	private	void	Reset()
	{
		m_lstElement.Clear();
		// Widened to long so that negating int.MinValue cannot overflow.
		long nNumber = m_Number < 0 ? -(long)m_Number : m_Number;
		int bit = 0;
		int width = 0;
		int n = 1;
		// Digits are produced least significant first and inserted at the front, so the list reads
		// left to right.
		for(;;)
		{
			int cur = (int)(nNumber%10);
			NumberElement	newE = new NumberElement();
			newE.m_Texture = m_NumberTexture[cur];
			m_lstElement.Insert(0, newE );
			
			width += newE.m_Texture.width;
			
			if( nNumber < 10 )
			{
				// n counts the digits emitted so far; 7 with m_DigitCount 3 gets two leading zeros
				// and shows 007.
				if( m_DigitCount != 0 )
				{
					while( n < m_DigitCount )
					{
						n++;
						newE = new NumberElement();
						newE.m_Texture = m_NumberTexture0;
						m_lstElement.Insert(0, newE );
						width += newE.m_Texture.width + m_DigitDistance;
					}
				}
				
				break;
			}
			width += m_DigitDistance;
			if( m_DigitCount != 0 )
			{
				// Digits beyond m_DigitCount are dropped: with a count of 3, the number 12345
				// shows 345.
				if( ++n > m_DigitCount )
					break;
			}
			
			if( m_CommaTexture != null )
			{
				// A comma is inserted only after three digits and before a further digit, so
				// 1234567 gives "1,234,567" and 123 gets no comma.
				if( ++bit == 3 )
				{
					bit = 0;
					newE = new NumberElement();
					newE.m_Texture = m_CommaTexture;
					m_lstElement.Insert(0, newE );
					width += newE.m_Texture.width + m_DigitDistance;
				}
			}
			
			nNumber /= 10;
		}
		
		// The sign is drawn only when a minus texture is set.
		if( m_Number < 0 && m_MinusTexture != null )
		{
			NumberElement minusE = new NumberElement();
			minusE.m_Texture = m_MinusTexture;
			m_lstElement.Insert(0, minusE );
			width += minusE.m_Texture.width + m_DigitDistance;
		}
		
		float yBottom = 0;
		// Every element sits on one bottom line; for upper and middle rows it is placed by the
		// height of the zero digit.
		switch( (int)m_Align/3 )
		{
		case 0:	yBottom = m_rcScreen.yMin + m_nNumberTextureHeight;										break;
		case 1:	yBottom = (m_rcScreen.height + m_nNumberTextureHeight)*0.5f + m_rcScreen.yMin;			break;
		case 2:	yBottom = m_rcScreen.height + m_rcScreen.yMin;											break;
		}
		
		float xStart = 0;
		switch( (int)m_Align%3 )
		{
		case 0:	xStart = m_rcScreen.xMin;					break;
		// width is the sum of the texture widths plus m_DigitDistance between elements.
		case 1:	xStart = (m_rcScreen.width - width)*0.5f + m_rcScreen.xMin;		break;
		case 2:	xStart = m_rcScreen.width - width + m_rcScreen.xMin;			break;
		}
		// Truncated so that every element starts on a whole pixel.
		int nXPos = (int)xStart;
		foreach( NumberElement e in m_lstElement )
		{
			e.m_rcScreen.xMin = nXPos;
			e.m_rcScreen.yMin = yBottom - e.m_Texture.height;
			e.m_rcScreen.xMax =(int)( nXPos + e.m_Texture.width);
			e.m_rcScreen.yMax = yBottom;
			nXPos += (int)(e.m_Texture.width + m_DigitDistance);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI()
	{
		if( !m_Visible )	return;
		GUI.depth = m_CurDepth;
		
		foreach( NumberElement element in m_lstElement )
		{
			if( m_FastButNoClip )
			{
				if( Event.current.type == EventType.Repaint )
				{
					Graphics.DrawTexture(element.m_rcScreen, element.m_Texture );
				}
			}
			else
			{
				GUI.DrawTexture( element.m_rcScreen, element.m_Texture );
			}
		}
	}
	
	/// <summary>
	/// Never consumes mouse events.
	/// </summary>
	protected override bool	MyMouseProc()
	{
		return false;
	}
}
