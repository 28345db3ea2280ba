/*
 * Toggles a warning effect found in the scene by the name g5_warning. init marks it on before
 * calling Off, so the effect starts hidden. On acts only while the effect is off: it shows the
 * effect, mutes its audio when sound is off and vibrates when vibration is on. Off hides and mutes
 * it.
 */
using UnityEngine;

public static class G5_WarningMgr
{
	static bool m_PushWarningEffect;
    static bool mIsWarningOn;
    static GameObject m_Effect = null;

    public static void init()
    {
        m_Effect = GameObject.Find( "g5_warning" );

        mIsWarningOn = true;

        Off();
    }

    public static bool IsEnable()
    {
        return mIsWarningOn;
    }

    public static void On()
    {
        if ( mIsWarningOn ) return;

        mIsWarningOn = true;

        if ( m_PushWarningEffect ) return;

        m_PushWarningEffect = true;
        m_Effect.SetActiveRecursively( true );
        if( m_Effect.audio )
            m_Effect.audio.mute = GlobalMyInfo.mSoundOn ? false : true;

        if ( GlobalMyInfo.mVibOn )
        {
            iPhoneUtils.Vibrate();
        }
    }

    public static void Off()
    {
        if( mIsWarningOn == false ) return;

        mIsWarningOn = false;
        m_PushWarningEffect = false;
        m_Effect.SetActiveRecursively( false );
        if( m_Effect.audio )
            m_Effect.audio.mute = true;
    }
}
