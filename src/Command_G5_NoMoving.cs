using UnityEngine;

/// <summary>
/// Blocks swapping and hints while the no-move regroup plays; both come back when it ends.
/// </summary>
public class Command_G5_NoMoving : Command_BlocksMoving
{
	public Command_G5_NoMoving( ref CommandList _CommandList )
				: base( ref _CommandList )
	{
		G5_GameUI.SetNoMove( true );
		G5_MouseMgr.m_EnableSwapping = false;		// 움직임이 없을때 스왑되지 않도록 설정 - 100227
		
		G5_HintMgr.stop();	// 힌트도 이동 완료할때까지 끔 - 100223
	}
	
	public override void execute()
	{
		G5_GameUI.Update_GatherNoMove();		// 자연스럽게 뭉치도록 총 11번의 움직임이 있음 - 100223
		
		m_IsComplete = !G5_GameUI.IsNoMove();
		
		// Ends also when the timer can no longer run, so the game can fall through to the lose
		// state.
		if( !G5_GameUI.IsEnableTimer() )		// 더이상 일 수 있는 방법이 없다면 패배조건으로 빠지도록 - 100219
			m_IsComplete = true;

		if( m_IsComplete )
		{
			G5_MouseMgr.m_EnableSwapping = true;		// 스왑되지 않도록 했던 상태를 원위치로 되돌림 - 100227
			
			G5_HintMgr.play();	// 다시 힌트를 제공하도록 설정 - 100223
		}
	}
}
