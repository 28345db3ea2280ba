/*
 * Shows automatic move hints as pairs of effect objects, one on a touch cell and one on its target
 * neighbour. Initialize must run first. After play enables the timer, update adds frame time. Once
 * the configured delay passes while no hint is shown and the stage hint mode is on, it queues a
 * Command_G5_Hint and stops the timer. push places effects by creating or reusing entries of a
 * pooled list. UpdateOldHint, CheckExplodeHint and _pop hide entries without removing them, and
 * m_nUseCount, the number of enabled entries, ties these paths together.
 */
using UnityEngine;
using System.Collections.Generic;


public static class G5_HintMgr
{
	/// <summary>
	/// Receives the hint command when the delay expires. Initialize sets it.
	/// </summary>
	static CommandList      m_pCommandList = null;

    /// <summary>
    /// Pool of hint entries. Entries are disabled and later reused by push instead of being
    /// removed, so its count only grows until DestroyAll clears it.
    /// </summary>
    static List<HintData>   m_HintList  = null;
    static string			m_HintName	= null;
    /// <summary>
    /// Gate for the auto-hint timer: play sets it, while stop and UseHint clear it.
    /// </summary>
    static bool             m_enable	= false;
    /// <summary>
    /// Seconds accumulated since the timer last started or fired.
    /// </summary>
    static float            m_Delay     = 0f;
    static float            m_Delay_Max;
    /// <summary>
    /// Number of pooled entries currently enabled. Each path that sets or clears bEnable adjusts
    /// it, and a value above zero both pauses the timer and blocks push.
    /// </summary>
    static int              m_nUseCount;

    static G5_HintMgr()
    {
        m_nUseCount         = 0;
    }

    static string GetHintName(HintData _data)
    {
        // For example, Height 3 and Width 5 give "HintEffect_3_5_" followed by the direction's
        // text. Both effect objects of one hint share this name.
        return m_HintName + "_" + _data.Height + "_" + _data.Width + "_" + _data.Direction;
    }

    /// <summary>
    /// Must run before the other calls. It creates the list the guards check, reads the delay from
    /// global settings and stores the command list UseHint pushes into. m_nUseCount is not reset
    /// here; DestroyAll resets it.
    /// </summary>
    public static void Initialize(ref CommandList _pCommandList)
    {
        m_HintName	= "HintEffect";

        m_HintList  = new List<HintData>();

        m_Delay_Max = ST<G5_Global>.inst().m_AutoHintDelay;
        m_enable    = false;
        m_Delay     = 0f;
		m_pCommandList  = _pCommandList;
    }

    public static void play()
    {
        // Stale hints are removed first, so a hint that no longer matches the board does not keep
        // the timer paused.
        UpdateOldHint();
        m_enable = true;
        
        // With the debug flag set, the timer stays off.
        if( ST<Util>.inst().IsDebug )
            m_enable = false;
    }

    public static void stop()
    {
        m_Delay     = 0f;
        m_enable    = false;
    }

    /// <summary>
    /// Queues a hint command and stops the timer, so no second command is queued until play
    /// restarts it.
    /// </summary>
    public static void UseHint()
    {
        m_pCommandList.pushClass(new Command_G5_Hint());
        stop();
    }

    /// <summary>
    /// True while at least one pooled hint is enabled.
    /// </summary>
    public static bool IsHintOnScreen()
    {
        if (m_nUseCount > 0)
            return true;
        return false;
    }

    /// <summary>
    /// Called per frame. With a 5 second delay at 60 frames per second, m_Delay reaches 5 after
    /// about 300 frames, resets to zero and UseHint fires once. The timer then stays off until play
    /// is called again.
    /// </summary>
    public static void update()
    {
        if (m_enable == false) return;  // 게임 시작
        if (IsHintOnScreen()) return;   // 힌트 진행 중 동작 안함

        // A hint mode of zero in the stage data turns auto hints off without resetting the
        // accumulated delay.
        if (GlobalMyInfo.m_StageData.btHintMode == 0)	// OFF
            return;

        m_Delay += Time.deltaTime;
        if (m_Delay >= m_Delay_Max)
        {
            m_Delay = 0f;
            UseHint();
        }
    }

    public static List<HintData>  getList()
    {
        return m_HintList;
    }

    public static void push(HintData _data)
    {
        if (m_HintList == null)
            return;

        if (IsHintOnScreen()) return;   // 힌트 진행 중 동작 안함  // 중복해서 넣어도 로딩 완료되면 한개만 뜸.

        // A use count equal to the pool size means no disabled entry exists, so a new entry with
        // two effect objects is created. Otherwise the first disabled entry is reused.
        if (m_nUseCount >= m_HintList.Count)
        {
            HintData tData  = new HintData();
            tData           = _data;

            // POINT takes the column (Width) first and the row (Height) second.
            POINT ptIndex = new POINT((int)tData.Width, (int)tData.Height);
            tData.pEffectObj_first  = ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_hint_ef", ptIndex);
            // Raises z by 1.1 on the local position, the same offset the reuse branch applies.
            tData.pEffectObj_first.transform.localPosition += new UnityEngine.Vector3(0,0,1.1f);    // 터치
            tData.pEffectObj_first.name = GetHintName(_data);
         
            POINT destPoint;
            // The second effect marks the neighbouring cell the move targets, derived from the
            // touch cell and the direction.
            G5_BlockMgr.GetIndexByDirection(ptIndex, out destPoint, _data.Direction);
            tData.pEffectObj_second = ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_hint_ef", destPoint);
            tData.pEffectObj_second.transform.localPosition += new UnityEngine.Vector3(0, 0, 1.1f);    // 타겟
            tData.pEffectObj_second.name  = GetHintName(_data);

            tData.bEnable = true;

            m_nUseCount++;
            m_HintList.Add(tData);
        }
        else
        {
            // A reused entry copies the new coordinates and direction and keeps its effect
            // objects. It moves them with G5_IPos instead of instantiating them again.
            foreach (HintData elem in m_HintList)
            {
                if (!elem.bEnable)
                {
                    elem.CopyBlock(_data);

                    G5_IPos tIPos   = new G5_IPos();
                    POINT ptIndex = new POINT((int)_data.Width, (int)_data.Height);

                    tIPos.SetIndex(ptIndex);                       


                    elem.pEffectObj_first.SetActiveRecursively (true);
                    // The world position comes from the grid index, and the local z offset is
                    // added afterwards.
                    elem.pEffectObj_first.transform.position = tIPos.Pos;
                    elem.pEffectObj_first.transform.localPosition += new UnityEngine.Vector3(0,0,1.1f);    // 터치                   

                    POINT destPoint;
                    G5_BlockMgr.GetIndexByDirection(ptIndex, out destPoint, _data.Direction);
                    elem.pEffectObj_second.SetActiveRecursively (true);
                    tIPos.SetIndex(destPoint);                        
                    elem.pEffectObj_second.transform.position = tIPos.Pos;
                    elem.pEffectObj_second.transform.localPosition += new UnityEngine.Vector3(0,0,1.1f);    // 타겟
                    
                    elem.bEnable = true;

                    m_nUseCount++;
                    // Only one entry is filled per call.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Asks the game library whether each enabled hint's move is still valid. Invalid hints are
    /// hidden, disabled and subtracted from the count, but stay pooled for reuse.
    /// </summary>
    public static void UpdateOldHint()
    {
        if (m_HintList == null)
            return;

        if (m_HintList.Count == 0 || m_nUseCount <= 0)
            return;

        foreach (HintData elem in m_HintList)
        {
            if (elem.bEnable)
            {
                if (!G5_BlockMgr.m_GameLib.IsValideHint((int)elem.Width,(int)elem.Height,elem.Direction))
                {
                    elem.pEffectObj_first.SetActiveRecursively(false);
                    elem.pEffectObj_second.SetActiveRecursively(false);
                    elem.bEnable = false;
                    m_nUseCount--;
                }
            }
        }
    }

    /// <summary>
    /// Disables every enabled hint whose target cell, the neighbour in its direction, equals (x,
    /// y). For example, Width 4, Height 2 and Left give target (3, 2), so an explosion at x 3, y 2
    /// removes that hint. The touch cell itself is not compared.
    /// </summary>
    public static void CheckExplodeHint(byte x, byte y)
    {
        if (m_HintList == null)
            return;

        if (m_HintList.Count == 0 || m_nUseCount <= 0)
            return;

        byte byNewX = 0;
        byte byNewY = 0;
        foreach (HintData elem in m_HintList)
        {
            if (elem.bEnable)
            {
                if (elem.Direction == enum_G5_Move_Direction.eG5_Move_Direction_Left)
                {
                    byNewX = (byte)(elem.Width - 1);
                    byNewY = (byte)elem.Height;
                }
                else if (elem.Direction == enum_G5_Move_Direction.eG5_Move_Direction_Right)
                {
                    byNewX = (byte)(elem.Width + 1);
                    byNewY = (byte)elem.Height;
                }
                else if (elem.Direction == enum_G5_Move_Direction.eG5_Move_Direction_Up)
                {
                    byNewX = (byte)elem.Width;
                    byNewY = (byte)(elem.Height - 1);
                }
                else if (elem.Direction == enum_G5_Move_Direction.eG5_Move_Direction_Down)
                {
                    byNewX = (byte)elem.Width;
                    byNewY = (byte)(elem.Height + 1);
                }
                else continue;

                if (byNewX == x && byNewY == y)
                {
                    elem.pEffectObj_first.SetActiveRecursively(false);
                    elem.pEffectObj_second.SetActiveRecursively(false);
                    elem.bEnable = false;
                    m_nUseCount--;
                }
            }
        }
    }

    /// <summary>
    /// Disables the first enabled hint with the same Width, Height and Direction as _data, then
    /// stops searching.
    /// </summary>
    public static void _pop(HintData _data)
    {
        if (m_HintList == null)
            return;

        if (m_HintList.Count == 0 || m_nUseCount <= 0)
            return;

        foreach (HintData elem in m_HintList)
        {
            if (elem.bEnable)
            {
                if (elem.Width == _data.Width && elem.Height == _data.Height && elem.Direction == _data.Direction)
                {
                    elem.pEffectObj_first.SetActiveRecursively (false);
                    elem.pEffectObj_second.SetActiveRecursively (false);
                    elem.bEnable = false;
                    m_nUseCount--;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys both effect objects of every entry immediately, empties the list and zeroes the
    /// count. The list itself stays allocated, so push can fill it again without another
    /// Initialize.
    /// </summary>
    public static void DestroyAll()
    {
        if (m_HintList != null)
        {
            if (m_HintList.Count > 0)
            {
                foreach (HintData elem in m_HintList)
                {
                    UnityEngine.Object.DestroyImmediate(elem.pEffectObj_first);
                    UnityEngine.Object.DestroyImmediate(elem.pEffectObj_second);
                }
            }
            m_HintList.Clear();
        }
        m_nUseCount = 0;
    }
}
