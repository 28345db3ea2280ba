/*
 * Pools hurry effects for board cells. push shows one effect at a cell; it reuses a hidden pooled
 * object when one is free and creates a new one through InstantPrefabMgr otherwise. nUseCount
 * counts the effects in use, which are the first nUseCount list entries. HideAll deactivates every
 * entry and resets the count so later pushes reuse from the start, and DestroyAll destroys them
 * all and empties the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class G5_RemainBoardMgr
{
    List<GameObject> m_objList;
    int nUseCount;
    public G5_RemainBoardMgr()
    {
        m_Name = "RemainEffect";
        m_objList = new List<GameObject>();

    }
    string m_Name;
    /// <summary>
    /// Example: height 2 and width 5 give RemainEffect_2_5. Only newly created objects get a name,
    /// so reused ones keep their first name.
    /// </summary>
    string GetName(POINT _data)
    {
        return m_Name + "_" + _data.m_Height + "_" + _data.m_Width;
    }
    public void push( POINT _data )
    {
        // 메모리 영역이 모자르다.
        if( nUseCount >= m_objList.Count )
        {
            POINT pt = new POINT( _data );
            GameObject _current = ST< InstantPrefabMgr >.inst().push_ByIndex( "effect_prefab/g5_block_hurry", pt );
            _current.name = GetName( _data );
            m_objList.Add( _current );
            nUseCount++;
        }
        // 미리 만들어둔 이펙트를 재사용할 수 있다.
        else
        {
            G5_IPos ipos = new G5_IPos();
            ipos.SetIndex( _data );
            m_objList[ this.nUseCount ].SetActiveRecursively( true );
            m_objList[ this.nUseCount ].transform.position = ipos.Pos;
            nUseCount++;
        }

    }
    public void HideAll()
    {
        if( this.m_objList == null )
            return;
        if( m_objList.Count == 0 )
            return;
        foreach( GameObject _current in m_objList )
        {
            _current.SetActiveRecursively( false );
        }
        nUseCount = 0;

    }
    public void DestroyAll()
    {
        if( this.m_objList == null )
            return;
        if( m_objList.Count == 0 )
            return;
        foreach( GameObject _current in m_objList )
        {
            GameObject.DestroyImmediate( _current );
        }
        m_objList.Clear();
        nUseCount = 0;
    }
}
