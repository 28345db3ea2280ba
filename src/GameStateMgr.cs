/*
 * Holds the current game state in a static field and enables G5_PlayCamera only while the state is
 * Play.
 */
using UnityEngine;
public static class GameStateMgr
{
    public static eState State { get { return m_State; } }
    static eState m_State;
     
    public static void SetState( eState _State )
    {
        m_State = _State;
        if( m_State == eState.Play )
        {
            G5_PlayCamera.M_Enable = true;
        }
        else
        {
            G5_PlayCamera.M_Enable = false;
        }
    }
     
    /// <summary>
    /// Values count up from Loading = 0, so Play is 3 and NextScene is 8.
    /// </summary>
    public enum eState : int
    {
        Loading = 0
       ,Building
       ,Ready
       ,Play
       ,TimeUp      // 30% 을 다 사용 하였다
       ,GameOver
       ,Clear_Fly
       ,Clear
       ,NextScene
    };
}
