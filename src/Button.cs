/*
 * Clickable control that draws an image and a label. MyMouseProc, called through the dialog tree,
 * tracks the pressed state, and OnGUI draws the texture that matches the disabled or pressed
 * state. A click is a left press followed by a release, both inside the rectangle; it goes to the
 * registered listener, or else onto Dialog's shared message queue, and OnClick runs in both cases.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Button : Control 
{
	public delegate void ButtonClickListener(BaseWindow wnd);
	       
	public Texture2D	m_TextureNormal;
	public Texture2D	m_TexturePressed;
	public Texture2D	m_TextureDisabled;
	public string		m_Text;
	public GUIStyle		m_GuiStyle;
	public Color		m_Color = new Color(0.5f,0.5f,0.5f,0.5f);
	
	private ButtonClickListener m_ButtonClickListener;
	
	private bool		m_bPressed;
			
	void	OnGUI()
	{
		if( !m_Visible )	return;
		
		GUI.depth = m_CurDepth;
		
		Texture2D	img;
		if( m_Disabled )	img = m_TextureDisabled;
		else				img = m_bPressed ? m_TexturePressed : m_TextureNormal;

		if( img )
		{
			// The Graphics path draws only on Repaint because OnGUI runs once for each GUI event;
			// the GUI path draws on every call.
			if( m_FastButNoClip )
			{
				if( Event.current.type == EventType.Repaint )
				{
					Graphics.DrawTexture(m_rcScreen, img );
				}
			}
			else
			{
				GUI.DrawTexture(m_rcScreen, img );
			}
		}
		
		// m_Text must not be null here.
		if( m_Text.Length != 0 )
		{
			GUI.Label ( m_rcScreen, m_Text, m_GuiStyle);
		}
	}

	
	
	public virtual void	OnClick()
	{
	}
	
	public void	SetButtonClickListener( ButtonClickListener bcl )
	{
		m_ButtonClickListener = bcl;
	}
	
	protected override bool	MyMouseProc()
	{
		if( m_Disabled )							return false;
		
		if( m_rcScreen.Contains(Dialog.s_vCurMouse) )
		{
			// A release counts only if the press started inside; leaving the rectangle clears
			// m_bPressed below, which cancels the click.
			if( m_bPressed && Input.GetMouseButtonUp(0) )
			{
				m_bPressed = false;
				
				if (m_ButtonClickListener != null) {
					m_ButtonClickListener(this);
				}
				else
				{
					GuiMessage	gmsg = new GuiMessage();
					gmsg.m_eMessage = E_GUI_MESSAGE.E_GUI_MESSAGE_BUTTON_CLICK;
					gmsg.m_Window = this;
					Dialog.s_queMsg.Enqueue(gmsg);
				}
					
				OnClick();
			}
			else if( Input.GetMouseButtonDown(0) )
			{
				m_bPressed = true;
			}
			// While the cursor is over the button, the event is consumed even if no click happens.
			return true;
		}
		m_bPressed = false;
		return false;
	}
}
