/*
 * Switches the game state after a delay. Each execute adds the frame time, and once the total
 * reaches the given delay it sets the next state and completes.
 */
using UnityEngine;

public class Command_ChangeGameState : ICommand
{
	private GameStateMgr.eState m_NextState;
	private float m_Delay;
	private float m_Max;
	
	public Command_ChangeGameState( GameStateMgr.eState _State, float _Delay )
	{
		m_NextState = _State;
		m_Delay = 0.0f;
		m_Max = _Delay;
	}
	
	public override void release()
	{
	}

	public override void execute()
	{
	    m_Delay += Time.deltaTime;
		
		if( m_Delay < m_Max )
		    return;
		
		GameStateMgr.SetState( m_NextState );
		m_IsComplete = true;
	}		
}
