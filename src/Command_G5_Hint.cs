/*
 * Fetches a hint at construction, but only if the board still has a move. Its single execute hands
 * that hint to G5_HintMgr and completes.
 */
using UnityEngine;

public class Command_G5_Hint : Command_BlocksMoving
{
	HintData m_pHintData;
	bool m_HasHint;
	
	public Command_G5_Hint(  )
	{
		m_HasHint = !G5_BlockMgr.m_GameLib.IsNoMove();
		
		if( m_HasHint )
		{
			m_pHintData = new HintData();
		    m_pHintData = G5_BlockMgr.m_GameLib.GetHint();
		}
	}
	
	~Command_G5_Hint()
	{
		m_pHintData = null;
	}
	
	public override void execute()
	{
		if( m_HasHint && m_pHintData != null )
			G5_HintMgr.push( m_pHintData );
		
		m_IsComplete = true;
	}
}
