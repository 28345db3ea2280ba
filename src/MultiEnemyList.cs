/*
 * Tracks at most one multiplayer opponent, stored as the only element of a static list together
 * with ready and reserve-out flags. Set replaces any previous opponent and clears the entered
 * flag, and Pop clears both. Each setter returns quietly when no opponent is stored, so calls made
 * before Set or after Pop do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class MultiEnemyState
{
    public GAMEROOMUSER User = null;
    public bool ReserveOut = false;
    public bool isReady = false;
}

public static class MultiEnemyList
{
    static List<MultiEnemyState> m_List = new List<MultiEnemyState>();
    /// <summary>
    /// Set to true through SetEnter; entering also clears the stored opponent's reserve-out flag.
    /// </summary>
    static private bool isJustEntered = false;	
	static public MultiEnemyState Get()
	{
        if (m_List.Count > 0)
        {
            return m_List[0];
        }

        return null;
	}

    public static void SetEnter(bool _Enter, String _desc)
    {
        ST<Util>.inst().Log( _desc + " ] MultiEnemy SetEnter : " + _Enter );
        MultiEnemyList.isJustEntered = _Enter;

        if ( _Enter )
        {
            SetReserveOut( false );
        }
    }
	public static bool GetEnter()
	{
        return MultiEnemyList.isJustEntered;
	}

    static public void Set(GAMEROOMUSER pUser)
    {
        m_List.Clear();

        MultiEnemyState state = new MultiEnemyState();
        state.User = pUser;
        state.isReady = false;
        state.ReserveOut = false;
        m_List.Add(state);

        SetEnter(false, "Set");
    }

    static public void SetLevel(byte _Level)
    {
        if (m_List.Count == 0)
        {
            return;
        }
        // Requires Set to have stored a non-null user.
        m_List[0].User.Level = _Level;
    }

    static public void Set_Straight_win_Count(UInt32 _Count)
    {
        if (m_List.Count == 0)
        {
            return;
        }
        m_List[0].User.Current_Straight_win = _Count;
    }

    /// <summary>
    /// An empty list returns before logging, so the entered flag is only reset here when an
    /// opponent existed.
    /// </summary>
    static public void Pop()
    {
        if (m_List.Count == 0)
        {
            return;
        }

        SetEnter(false, "Pop");
        m_List.Clear();		
    }

    static public void SetReady(bool _ready)
    {
        if (m_List.Count == 0)
        {
            return;
        }
        m_List[0].isReady = _ready;
    }

    static public void SetReserveOut(bool _Out)
    {
        if (m_List.Count == 0)
        {
            return;
        }
        m_List[0].ReserveOut = _Out;
    }
}
