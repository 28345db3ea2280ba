/*
 * Container window that also drives input for the whole GUI. A Dialog without a parent acts as a
 * root: on Awake it initializes the tree, and each frame it converts the mouse position to GUI
 * coordinates. Only when the mouse has moved or the left button has changed does it dispatch
 * MouseProc, to the topmost modal popup if there is one and otherwise to the whole tree. The
 * static message queue, modal stack and mouse positions are shared by all dialogs and read by
 * controls such as Button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuiMessage
{
	public E_GUI_MESSAGE	m_eMessage;
	public BaseWindow		m_Window;
}

public class Dialog : BaseWindow
{
	/// <summary>
	/// Holds GuiMessage objects posted by controls; PopMsg drains it one at a time and returns null
	/// once it is empty.
	/// </summary>
	public static Queue			s_queMsg = new Queue();
	/// <summary>
	/// Stack of open modal popups, with the topmost at index 0.
	/// </summary>
	public static List<Dialog>	s_lstModalPopup = new List<Dialog>();
	public static Vector3		s_vCurMouse;
	public static Vector3		s_vPrevMouse;
	
	
	public string		m_Text;
	public bool			m_ModalPopup;
	public bool			m_ModalHideOnClick;
	public bool			m_UseBackBox;
	public GUIContent	m_GuiBackBox;
	public GUIStyle		m_GuiStyle;
	
	public static GuiMessage 	PopMsg()
	{
		if( s_queMsg.Count != 0 )
		{
			return (GuiMessage)s_queMsg.Dequeue();
		}
		
		return null;
	}
	
	// Use this for initialization
	void Awake ()
	{
		// Only roots initialize; child dialogs are set up by their ancestor's Init. The root's
		// rectangle is stretched to the screen's far edges, and the queue is cleared so no message
		// posted before this point remains.
		if( transform.parent == null )
		{
			m_Rect.xMax = Screen.width;
			m_Rect.yMax = Screen.height;
			s_queMsg.Clear();
			Init(null);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if( !m_Visible )	return;
		
		if( transform.parent == null )
		{
			// Outside play mode the tree is rebuilt every frame, so edits to the layout appear
			// immediately.
			if( !Application.isPlaying )	Init(null);
			
			s_vCurMouse.x = Input.mousePosition.x;
			// Input.mousePosition starts at the bottom-left while GUI coordinates start at the
			// top-left; with a screen height of 320, a mouse y of 20 becomes 300.
			s_vCurMouse.y = Screen.height-Input.mousePosition.y;		
			if( s_vPrevMouse.x != Input.mousePosition.x || 
				s_vPrevMouse.y != Input.mousePosition.y ||
				Input.GetMouseButtonDown(0) ||
				Input.GetMouseButtonUp(0) )
			{
				if( s_lstModalPopup.Count != 0 )
				{
					// While a modal popup is open, only it receives input.
					s_lstModalPopup[0].MouseProc();
				}
				else
				{
					MouseProc();
				}
			}
			
			s_vPrevMouse = s_vCurMouse;
		}
	}
	
	void	OnGUI()
	{
		if( !m_Visible )	return;
		
		GUI.depth = m_CurDepth;

		if( m_UseBackBox )
		{
			GUI.Box(m_rcScreen, m_GuiBackBox);
		} 

		if( m_GuiStyle.normal.background )
		{
			if( m_FastButNoClip )
			{
				if( Event.current.type == EventType.Repaint )
				{
					Graphics.DrawTexture(m_rcScreen, m_GuiStyle.normal.background );
				}				
			}
			else
			{
				GUI.DrawTexture(m_rcScreen, m_GuiStyle.normal.background );
			}
		}
		
		if( m_Text.Length != 0 )
		{
			GUI.Label ( m_rcScreen, m_Text, m_GuiStyle);
		}
	}
	
	/// <summary>
	/// Opening a modal hides the current top popup (through ShowKeepStack, so it stays on the
	/// stack) and pushes itself; closing removes itself and shows the new top again.
	/// </summary>
	public override void	Show( bool bShow )
	{
		if( m_ModalPopup )
		{
			if( !m_ShowMe &&  bShow )
			{
				if( s_lstModalPopup.Count != 0 )	ShowKeepStack(s_lstModalPopup[0], false);
				s_lstModalPopup.Insert(0, this);
			}
			else if(  m_ShowMe && !bShow )
			{
				if( s_lstModalPopup.Contains(this) )
				{
					s_lstModalPopup.Remove(this);
				}
				if( s_lstModalPopup.Count != 0 )
				{
					ShowKeepStack(s_lstModalPopup[0], true);
				}
			}
		}
		
		base.Show(bShow);
	}
	
	private static void	ShowKeepStack( Dialog dlg, bool bShow )
	{
		// Clearing the flag makes the nested Show take the plain path, so the stack is not changed
		// again.
		dlg.m_ModalPopup = false;
		dlg.Show(bShow);
		dlg.m_ModalPopup = true;
	}
	
	protected override bool	MyMouseProc()
	{
		// Reached only when no child consumed the event, so the popup closes on any such left
		// release, even outside its rectangle.
		if( m_ModalPopup && m_ModalHideOnClick && Input.GetMouseButtonUp(0) )
		{
			Show(false);
			return true;
		}
		
		return base.MyMouseProc();
	}
}
