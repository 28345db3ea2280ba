/*
 * An in-game debug overlay: a DebugMessage component keeps a rolling list of text lines and draws
 * them each frame with immediate-mode GUI, optionally with a grid of board indices. The static
 * DebugMessageMgr looks up that component on a scene object named debug_message and forwards every
 * call to it, doing nothing or returning false when the object is absent. Log, LoadLog and NetLog
 * add a line only while their own show flag is set. Begin and End pair up by name to log sections
 * that ran long within a single frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DebugTime
{
    public string	strName = null;
	public long		ltime = 0;
	public int		frameCount;
}

public class DebugMessage : MonoBehaviour
{	
	public int		nStartX = 80;
	public int		nStartY = 20;
	public int      nWidth  = 40;
	public int      nHeight = 40;

	public bool 	bEnable = true;
    public bool     bEnableKeepAlive = true;
    public bool bHasEmblem = true;
	public bool		bShowMsgMode = false;
    public bool		bShowMsg = false;
	public bool		bShowNetMsg = false;
	public bool		bShowLoadMsg = false;
	public bool bShowInfo = false;
	public bool		bTestBlockChange = false;
	
	private List<string> strList = null;
	private int frameCount = 0;
	private bool bInfo = false;
	
	private List<DebugTime> m_DebugTimeList = new List<DebugTime>();
	
	
	/// <summary>
	/// Starts hidden with the emblem off, whatever the inspector set, so EnableLog must be called
	/// before anything is drawn.
	/// </summary>
	void Awake () 
	{
		bEnable = false;
		bHasEmblem = false;
		m_DebugTimeList = new List<DebugTime>();
		strList		    = new List<string>();
	}
	
	public void OnGUI()
	{
		// Drawing waits until the lobby instance exists and the overlay is enabled, as reported by
		// the manager.
		if(G5_OneLobby.inst == null)
		{
			return;
		}
		
		if(!DebugMessageMgr.IsEnable())
		{
			return;
		}
		
		if(bHasEmblem)
		{
            Rect rctText = new Rect(200, 0, 150, 25);
            string strText = "Enable Cheat Emblem ";
            // Box width is estimated at 8 pixels per character.
            rctText.width = strText.Length * 8;
            
			GUI.Box(rctText, strText);
		}
		
		if(bShowMsgMode)
		{
			if(bShowMsg)
			{
				if(GUI.Button(new Rect(20, 30, 30, 30), "Off"))
				{
					bShowMsg = false;
					
					Clear();
				}
				if(GUI.Button(new Rect(50, 30, 50, 30), "Clear"))
				{
					strList.Clear();
                    // Returning here skips the rest of this frame's drawing right after the list
                    // is emptied.
                    return;
				}
			}
			else
			{
				if(GUI.Button(new Rect(0, 30, 35, 30), "On"))
				{
					bShowMsg = true;
					bInfo = false;
					
					Clear();
				}
			}
		}
		
		if(bShowMsg || bShowNetMsg)
		{
   			Rect rctText = new Rect(20, 60, 200, 25);			
	        // Lines stack down from y 60 in 20-pixel steps, each box sized at 9 pixels per
	        // character, so a 10-character line gets a 90-pixel box.
	        for (int i = 0; i < strList.Count; i++)
	        {
                int nSize = strList[i].Length * 9;
                rctText.width = nSize;
	            GUI.Box(rctText, strList[i]);			
			    rctText.y += 20;
	        }
		}
		
		if(bInfo)
		{
            Rect rctText = new Rect(200, 0, 150, 25);
            string strText = "Friend Fight " + GlobalMyInfo.m_IsFightToFriend;
            rctText.width = strText.Length * 8;
            
			GUI.Box(rctText, strText);
			
			DrawBoardInfo();
		}
	}
	
	/// <summary>
	/// Draws one box per board cell, starting at nStartX, nStartY and stepping by nWidth and
	/// nHeight, so with the defaults cell (2, 1) lands at (160, 60). Each box shows the index
	/// stored on the board's attribute component, or the loop position prefixed with an exclamation
	/// mark when GetBoard returns no object.
	/// </summary>
	public void DrawBoardInfo()
	{
		if(!G5_OneLobby.inst.IsPlayingGameState())
		{
			return;
		}
		
		int nMapWidth = G5_BlockMgr.m_GameLib.m_MapWidth;
		int nMapHeight = G5_BlockMgr.m_GameLib.m_MapHeight;		
		
		for(int j = 0; j < nMapHeight; ++j)
		{
			for(int i = 0; i < nMapWidth; ++i)
			{
                string strText = "";
				GameObject board = G5_BlockMgr.GetBoard(i, j);
                if (board == null)
                {
                    strText = "!" + i + " , " + j;
                }
                else
                {
                    G5_Attribute_Board attr_board = board.GetComponent<G5_Attribute_Board>();
				    strText = "" + attr_board.m_Index.m_Width + " , " + attr_board.m_Index.m_Height;
                }

                Rect rctText = new Rect(nStartX + i * nWidth, nStartY + j * nHeight, 100, 25);
                rctText.width = strText.Length * 8;
                
				GUI.Box(rctText, strText);
			}
		}
	}
	
	public void Add(string str)
	{
		// The oldest line is dropped only when more than 20 are held, so after the add the list
		// can hold up to 21 lines.
		if(strList.Count > 20)
		{
			strList.RemoveAt(0);
		}
		
		strList.Add(str);
	}
	
	public void Clear()
	{
		strList.Clear();
	}
	
	public void Update()
	{
		// Rounds the stored frame down to a multiple of 1000, so at frame 2503 it becomes 2000.
		if(Time.frameCount - frameCount > 1000)
		{
			frameCount = Time.frameCount / 1000 * 1000;
        }
	}

	public bool IsEnable()
	{
		return bEnable;
	}
	
	public bool IsTestBlockChange()
	{
		return bTestBlockChange;
	}
	
	public void SetTestBlockChange(bool bFlag)
	{
		bTestBlockChange = bFlag;
	}
	
	public void Log(string str)
	{
		if(bShowMsg)
		{
			Add(str);
		}
	}
	
	public void LoadLog(string str)
	{
		if(bShowLoadMsg)
		{
			Add("Load :: " + str);
		}
	}
	
	/// <summary>
	/// Sets the enable flag and every display and logging flag together, while the emblem, test and
	/// keep-alive flags keep their values.
	/// </summary>
	public void EnableLog(bool _show)
	{
		bEnable = _show;

        bShowMsg = _show;
		bShowMsgMode = _show;
		
		bShowInfo = _show;
		bShowLoadMsg = _show;
		bShowNetMsg = _show;
	}
	
	public void NetLog(string str)
	{
		if(bShowNetMsg)
		{
			Add("/// " + str);
		}
	}
	
	/// <summary>
	/// Records the start tick and frame under a name. Nothing is recorded while bShowMsg is off, so
	/// a later End finds no match.
	/// </summary>
	public void Begin(string strName)
	{
		if(bShowMsg)
		{
			DebugTime dbtime = new DebugTime();
			dbtime.ltime = DateTime.Now.Ticks;
			dbtime.strName = strName;
			dbtime.frameCount = Time.frameCount;
			
			m_DebugTimeList.Add(dbtime);		
		}
	}
	
	/// <summary>
	/// Uses the first entry with this name and logs only if that entry began in the current frame
	/// and more than 1000 ticks (100 microseconds) have passed. Removal happens after the loop, so
	/// the list is not changed during enumeration. The matched entry is removed whether or not it
	/// was logged. With no match, nIndex ends equal to Count and nothing is removed.
	/// </summary>
	public void End(string strName)
	{
		if(bShowMsg)
		{
			int nIndex = 0;
			foreach(DebugTime dbTime in m_DebugTimeList)
			{
				if(strName == dbTime.strName)
				{
					if(dbTime.frameCount == Time.frameCount)
					{
						long lTime = DateTime.Now.Ticks - dbTime.ltime;
						if(lTime > 1000)
						{
							Log(Time.frameCount + "   " + strName + " : " + lTime);
						}
					}
					break;
				}
				
				++nIndex;
			}
			
			if(nIndex < m_DebugTimeList.Count)
			{
				m_DebugTimeList.RemoveAt(nIndex);
			}
		}
	}
}

public static class DebugMessageMgr
{
	static DebugMessage msg = null;
	
	/// <summary>
	/// Runs once, on first use of the class. If the object is missing at that point, msg stays null
	/// and every method below does nothing or returns false.
	/// </summary>
	static DebugMessageMgr()
	{
		GameObject obj = GameObject.Find("debug_message");
		msg = obj == null ? null : obj.GetComponent<DebugMessage>();
	}
	
	public static void		EnableLog( bool _show)
	{
		if(msg == null)
		{
			return;
		}
		
		msg.EnableLog(_show);
	}
	
	public static bool 		IsHasEmblem()
	{
		return msg == null ? false : msg.bHasEmblem;
	}
	
	public static void		SetHasEmblem(bool bFlag)
	{
		if(msg == null)
		{
			return;
		}
		
		msg.bHasEmblem = bFlag;
	}
	
	public static bool IsEnable()
	{
		return msg == null ? false : msg.IsEnable();
	}
	
	public static bool IsTestBlockChange()
	{
		return msg == null ? false : msg.IsTestBlockChange();
	}
	
	public static void SetTestBlockChange(bool bFlag)
	{
		if(msg == null)
		{
			return;
		}
		
		msg.SetTestBlockChange(bFlag);
	}

    public static bool IsEnableKeepAlive()
    {
        return msg == null ? false : msg.bEnableKeepAlive;
    }

    public static void Log(string str)
    {
        if(msg == null)
        {
            return;
        }
        
        msg.Log(str);
    }
    public static void LoadLog(string str)
    {
        if(msg == null)
        {
            return;
        }
        msg.LoadLog(str);
    }
	
    public static void NetLog(string str)
    {
        if(msg == null)
        {
            return;
        }
        
        msg.NetLog(str);
    }
	
    public static void Begin(string strName)
	{
		if(msg == null)
		{
			return;
		}
		
		msg.Begin(strName);
	}
	
	public static void End(string strName)
	{
		if(msg == null)
		{
			return;
		}
		
		msg.End(strName);
	}
}
