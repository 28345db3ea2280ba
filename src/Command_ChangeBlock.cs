/// <summary>
/// Applies pending automatic block changes in a single call. When G5_BlockMgr reports any, it reads
/// three change entries and skips those whose block value lies above Correct. It writes each
/// remaining block into the logic board at [y, x], updates its visuals, then clears the pending
/// changes.
/// </summary>
public class Command_ChangeBlock : ICommand
{	
	public Command_ChangeBlock(  )
	{
	}
	
	public override void release()
	{
	}

	public override void execute()
	{
		if( !G5_BlockMgr.IsChangeBlock() )
		{
			m_IsComplete = true;
			return;
		}
		
		CChangeBlockData[] pData = new CChangeBlockData[3];
		pData = G5_BlockMgr.GetAutoChangeBlock();
		
		for( int i=0 ; i<3 ; ++i )
		{
			enum_G5_Block eOriginBlock = (enum_G5_Block)pData[i].m_eBlock;
			
			if( (int)eOriginBlock > (int)enum_G5_Block.eG5_Block_Correct )
				continue;
			
			POINT _pt = new POINT( pData[i].m_nX, pData[i].m_nY );	
			G5_BlockMgr.m_GameLib.m_Board[_pt.m_Height,_pt.m_Width].m_eBlock = pData[i].m_eBlock;
			G5_BlockMgr.Change_Block( _pt, pData[i].m_eBlock );
		}
		
		G5_BlockMgr.ClearChangeBlock();
		m_IsComplete = true;
	}		
}
