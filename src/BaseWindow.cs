/*
 * Base class for a tree of screen-space GUI elements built from the transform hierarchy. Init runs
 * from a root downward: it takes visibility and depth from the parent, computes the screen
 * rectangle with RecalcRect, then sorts the direct children into dialog and control lists and
 * initializes each one, which recurses. Mouse handling walks the same tree depth-first, so
 * children get the first chance to consume an event before the window itself. Show changes the
 * element's own flag and then pushes the resulting visibility down through DescentCheckVisible, so
 * an element is visible only while every ancestor is too.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BaseWindow : MonoBehaviour
{
	public int		m_Depth;
	/// <summary>
	/// Offset and size relative to the anchor chosen by m_Align, not absolute screen coordinates.
	/// </summary>
	public Rect		m_Rect = new Rect( 0, 0, 100, 100 );
	public bool		m_ShowMe = true;
	public bool		m_Disabled;
	public bool		m_FastButNoClip = true;
	public TextAnchor m_Align	= TextAnchor.UpperLeft;
	/// <summary>
	/// Absolute rectangle produced by RecalcRect; children and mouse hit tests read it.
	/// </summary>
	protected Rect	m_rcScreen;
	/// <summary>
	/// Effective visibility: m_ShowMe combined with the visibility of every ancestor.
	/// </summary>
	protected bool	m_Visible;
	/// <summary>
	/// Parent's m_Depth plus this element's own m_Depth; the parent's accumulated m_CurDepth is not
	/// used.
	/// </summary>
	protected int	m_CurDepth;
	
	protected List<Dialog>		m_lstDlg = new List<Dialog>();
	protected List<Control>		m_lstCtrl = new List<Control>();

	/// <summary>
	/// Each '@'-separated segment except the last becomes a folder under "UI_Data", and then the
	/// whole name is appended, so "a@b@c" gives "UI_Data/a/b/a@b@c" and a name without '@' gives
	/// "UI_Data/name".
	/// </summary>
	static public string	TextureNameToFullPath( string strName )
	{
		string[]	arrPath = strName.Split( '@' );
		string		strFull = "UI_Data";
		for( int i = 0; i < arrPath.Length - 1; i++ )
		{
			strFull += "/";
			strFull += arrPath[i];
		}
		strFull += "/";
		strFull += strName;
		return strFull;
	}
		
	public bool	MouseProc()
	{
		// A hidden window never consumes events, which also shuts out its whole subtree.
		if( !m_Visible )	return false;

		if( ChildMouseProc() )	return true;
		if( MyMouseProc() )		return true;
		
		return false;
	}
	
	public bool	IsVisible()	{ return m_Visible; }
	
	public virtual void	Show( bool bShow )
	{
		if( m_ShowMe != bShow )
		{
			m_ShowMe = bShow;
			BaseWindow	parentWnd = transform.parent ? transform.parent.GetComponent<BaseWindow>() : null;
			// A window with no BaseWindow parent is treated as having a visible parent.
			DescentCheckVisible( parentWnd ? parentWnd.IsVisible() : true );
		}
	}

	public virtual void	Init( BaseWindow ParentWindow )
	{
		if( ParentWindow )
		{
			if( ParentWindow.m_Visible )	m_Visible = m_ShowMe;
			else							m_Visible = false;
			
			m_CurDepth = ParentWindow.m_Depth + m_Depth;
		}
		else
		{
			m_Visible = m_ShowMe;
			m_CurDepth = m_Depth;
		}
		
		// The rectangle is computed before the children are initialized, because their RecalcRect
		// reads this window's m_rcScreen.
		RecalcRect( ParentWindow );
		
		m_lstDlg.Clear();
		m_lstCtrl.Clear();
		for( int i = 0; i < transform.GetChildCount(); i++ )
		{
			Dialog	dlg = (Dialog)transform.GetChild(i).GetComponent("Dialog");
			if( dlg )
			{
				dlg.Init(this);
				m_lstDlg.Add(dlg);
			}
			else
			{
				// Any child that has no Dialog component is expected to carry a Control.
				Control	ctrl = transform.GetChild(i).GetComponent<Control>();
				ctrl.Init(this);
				m_lstCtrl.Add(ctrl);
			}
		}		
	}
	public virtual void	RecalcRect( BaseWindow ParentWindow )
	{
		if( ParentWindow )
		{
			// TextAnchor values run row by row, so value % 3 gives the column (left, center,
			// right) and value / 3 gives the row (upper, middle, lower); MiddleRight (5), for
			// example, gives column 2 and row 1.
			switch( (int)m_Align%3 )
			{
			case 0:	m_rcScreen.xMin = ParentWindow.m_rcScreen.xMin + m_Rect.xMin;											break;
			// Centered example: a parent at xMin 0 with width 800 and a child of width 100 with
			// offset 0 gives xMin 350.
			case 1:	m_rcScreen.xMin = (ParentWindow.m_rcScreen.width - m_Rect.width)*0.5f + ParentWindow.m_rcScreen.xMin + m_Rect.xMin;	break;
			case 2:	m_rcScreen.xMin = ParentWindow.m_rcScreen.width - m_Rect.width + ParentWindow.m_rcScreen.xMin + m_Rect.xMin;			break;
			}
			m_rcScreen.xMax = m_rcScreen.xMin + m_Rect.width;
			switch( (int)m_Align/3 )
			{
			case 0:	m_rcScreen.yMin = ParentWindow.m_rcScreen.yMin + m_Rect.yMin;											break;
			case 1:	m_rcScreen.yMin = (ParentWindow.m_rcScreen.height - m_Rect.height)*0.5f + ParentWindow.m_rcScreen.yMin + m_Rect.yMin;	break;
			case 2:	m_rcScreen.yMin = ParentWindow.m_rcScreen.height - m_Rect.height + ParentWindow.m_rcScreen.yMin + m_Rect.yMin;			break;
			}
			m_rcScreen.yMax = m_rcScreen.yMin + m_Rect.height;
		}
		else
		{
			// A window without a parent is aligned to the full screen.
			switch( (int)m_Align%3 )
			{
			case 0:	m_rcScreen.xMin = m_Rect.xMin;																			break;
			case 1:	m_rcScreen.xMin = (Screen.width - m_Rect.width)*0.5f + m_Rect.xMin;										break;
			case 2:	m_rcScreen.xMin = Screen.width - m_Rect.width + m_Rect.xMin;											break;
			}
			m_rcScreen.xMax = m_rcScreen.xMin + m_Rect.width;
			switch( (int)m_Align/3 )
			{
			case 0:	m_rcScreen.yMin = m_Rect.yMin;																			break;
			case 1:	m_rcScreen.yMin = (Screen.height - m_Rect.height)*0.5f + m_Rect.yMin;									break;
			case 2:	m_rcScreen.yMin = Screen.height - m_Rect.height + m_Rect.yMin;											break;
			}
			m_rcScreen.yMax = m_rcScreen.yMin + m_Rect.height;
		}
	}
	
	public virtual void	DescentCheckVisible( bool bParentVisible )
	{
		if( bParentVisible )	m_Visible = m_ShowMe;
		else					m_Visible = false;
		
		foreach( Control ctrl in m_lstCtrl )
		{
			ctrl.DescentCheckVisible(m_Visible);
		}
		
		foreach( Dialog dlg in m_lstDlg )
		{
			dlg.DescentCheckVisible(m_Visible);
		}
	}
	
	/// <summary>
	/// By default a window consumes any event whose cursor lies inside its rectangle, even if it
	/// does nothing with it.
	/// </summary>
	protected virtual bool	MyMouseProc()
	{
		return m_rcScreen.Contains(Dialog.s_vCurMouse);
	}
	
	protected bool	ChildMouseProc()
	{
		// Dialogs are tried before controls, and the first child that consumes the event ends the
		// search.
		foreach( Dialog dlg in m_lstDlg )
		{
			if( dlg.MouseProc() )	return true;
		}
		
		foreach( Control ctrl in m_lstCtrl )
		{
			if( ctrl.MouseProc() )	return true;
		}
		
		return false;
	}
}
