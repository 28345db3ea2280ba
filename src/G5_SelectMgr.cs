/*
 * Shows one selection effect over a board cell. init creates the effect and marks it on first so
 * that Off actually runs and hides it. On positions and shows the effect only while it is off, so
 * a second On moves nothing until Off runs. Clear destroys the effect through G5_OneLobby.
 */
using UnityEngine;

public static class G5_SelectMgr
{
    static bool m_PushSelectEffect;
    static bool mIsSelectOn;
    static GameObject m_Effect = null;

    public static void init()
    {
        POINT _pt = new POINT( 0, 0 );
        m_Effect = ST< InstantPrefabMgr >.inst().push_ByIndex( "effect_prefab/g5_select", _pt );

        mIsSelectOn = true;

        Off();
    }

    public static bool IsEnable()
    {
        return mIsSelectOn;
    }

    public static void On( POINT index )
    {
        if ( mIsSelectOn ) return;

        mIsSelectOn = true;

        if ( m_PushSelectEffect ) return;

        m_PushSelectEffect = true;
        m_Effect.SetActiveRecursively( true );

        G5_IPos _ipos = new G5_IPos();
        _ipos.SetIndex( index );

        m_Effect.transform.position = _ipos.Pos;
    }

    public static void Off()
    {
        if (mIsSelectOn == false) return;

        mIsSelectOn = false;
        m_PushSelectEffect = false;
        m_Effect.SetActiveRecursively( false );
    }

    public static void Clear()
    {
        G5_OneLobby.inst.DestroyObj( m_Effect );
    }
}
