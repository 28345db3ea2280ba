/*
 * Carries the board into the next DG stage. FirstExecute gets the movement lists from G5_BlockMgr,
 * passes the next map's Ending_SecTime to AddDecreaseTime and locks the mouse. It also queues a
 * move for every new block, dump block, board tile and layer piece. DoExecute lets the base
 * command drive the new blocks and steps the other three lists itself. Once both sides have
 * stopped, it destroys what left the grid and initializes the next stage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Command_Go_NextStage : Command_BlocksMoving
{
	/// <summary>
	/// These blocks go into the move list instead of the field, and all of them are destroyed once
	/// every movement has ended.
	/// </summary>
	protected List< G5_Block_HD > m_pBlocks_Dump_HD;
	protected List< G5_Board_HD 	> m_pBoard_HD;
	protected List< G5_Layer_HD 	> m_pLayer_HD;
	
	float minSecond;

	public Command_Go_NextStage( ref CommandList _CommandList )
				: base( ref _CommandList )
	{
		m_pBlocks_Dump_HD 	= new List< G5_Block_HD >();
		m_pBoard_HD 		= new List< G5_Board_HD 	>();
		m_pLayer_HD 		= new List< G5_Layer_HD 	>();
	}
	
	~Command_Go_NextStage()
	{
		m_pBlocks_Dump_HD 	= null;
		m_pBoard_HD 		= null;
		m_pLayer_HD 		= null;
	}

	protected override void FirstExecute()
	{
		G5_BlockMgr.GoNextStage_DG( ref m_pBlocks_HD, ref m_pBoard_HD, ref m_pLayer_HD, ref m_pBlocks_Dump_HD );
		
		minSecond = DataManager.GetMapData_DG( GlobalMyInfo.m_NextMapCode_DG ).Ending_SecTime;
		G5_GameUI.AddDecreaseTime(minSecond);
		
		G5_MouseMgr.m_Enable = false;
		
		Push_IgnoreList( );
		
		m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfGoNextStage;

		G5_HintMgr.DestroyAll();				// 힌트용 큐브를 제거함
		
		G5_BlockMgr.popBlockfromField_All();	// 정상적인 큐브는 비우려는 큐브로 대체하고

		foreach( G5_Block_HD hd in m_pBlocks_HD )
		{
			hd.m_pBlock = G5_BlockMgr.getSpare( hd.m_SortOfBlock );

			G5_Attribute_Block ab = hd.m_pBlock.GetComponent<G5_Attribute_Block>();
			ab.SetIndex( hd.m_Index );
			ab.AddNext_ByIndex( hd.m_Start.Index, hd.m_End.Index, m_MovingSpeed, hd.m_ImmediatelyAction );
			G5_BlockMgr.pushBlockToField( ref hd.m_pBlock );
		}

		foreach( G5_Block_HD hd in m_pBlocks_Dump_HD )
		{
			hd.m_pBlock = G5_BlockMgr.getSpare( hd.m_SortOfBlock );

			G5_Attribute_Block ab = hd.m_pBlock.GetComponent<G5_Attribute_Block>();
			ab.SetIndex( hd.m_Index );
			ab.AddNext_ByIndex( hd.m_Start.Index, hd.m_End.Index, m_MovingSpeed, hd.m_ImmediatelyAction );
			G5_BlockMgr.pushBlockToMove( ref hd.m_pBlock );
		}
		
		foreach( G5_Board_HD hd in m_pBoard_HD )
		{
			// This loop stops at the first null entry or tile, so later tiles get no move queued;
			// the layer loop below only skips null entries.
			if( hd == null )
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("pBHD Not Exist!!");

			    break;
			}
			
			if( hd.m_pBoard == null )
			    break;
			
 			G5_Attribute_Board ab = hd.m_pBoard.GetComponent<G5_Attribute_Board>();
			ab.SetIndex( hd.m_Index );
			ab.AddNext_ByIndex( hd.m_Start.Index, hd.m_End.Index, m_MovingSpeed, hd.m_ImmediatelyAction );
		}
		
		foreach( G5_Layer_HD hd in m_pLayer_HD )
		{
			if( hd == null )
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("pLHD Not Exist!!");
				continue;
			}
			
 			G5_Attribute_Layer al = hd.m_pLayer.GetComponent<G5_Attribute_Layer>();
			al.SetIndex( hd.m_Index );
			al.AddNext_ByIndex( hd.m_Start.Index, hd.m_End.Index, m_MovingSpeed, hd.m_ImmediatelyAction );
		}
		ST<InstantPrefabMgr>.inst().push( "effect_prefab/g5_nostop_clear" );	// 새로운 이펙트 출력 - 100129

		G5_HintMgr.DestroyAll();				// 힌트용 큐브를 제거함
		
		m_IsFirst = false;		
	}
	
	protected override void DoExecute()
	{
	    // 무조건 부모의 DoExecute 를 호출
	    base.DoExecute( );
		
		bool is_complete_block = true;
		bool is_complete_layer = true;
		bool is_complete_board = true;
		
		bool is_complete = false;

		foreach( G5_Block_HD hd in m_pBlocks_Dump_HD )
		{
			if( hd.m_pBlock )
			{
				G5_Attribute_Block ab = hd.m_pBlock.GetComponent<G5_Attribute_Block>();
				if( ab )
					ab.UpdateMove();
			}
			if( !hd.m_pBlock.GetComponent<G5_Attribute_Block>().IsFinishMoving() )
				is_complete_block = false;
		}
		
		foreach( G5_Board_HD hd in m_pBoard_HD )
		{
			if( hd.m_pBoard )
			{
				G5_Attribute_Board ab = hd.m_pBoard.GetComponent<G5_Attribute_Board>();
				if( ab )
					ab.UpdateMove();
			}
			
			// Tiles without a GameObject are left out of the completion check.
			if( hd.m_pBoard && !hd.m_pBoard.GetComponent<G5_Attribute_Board>().IsFinishMoving() )
				is_complete_board = false;
		}
		
		
		foreach( G5_Layer_HD hd in m_pLayer_HD )
		{
			if( hd.m_pLayer )
			{
				G5_Attribute_Layer ab = hd.m_pLayer.GetComponent<G5_Attribute_Layer>();
				if( ab )
					ab.UpdateMove();
			}
			
			if( !hd.m_pLayer.GetComponent<G5_Attribute_Layer>().IsFinishMoving() )
				is_complete_layer = false;
		}
		
		is_complete = ( is_complete_block & is_complete_layer & is_complete_board );
		
		// m_IsComplete is not set in this method; it holds what base.DoExecute left, so the
		// finishing steps run only when that and all three local flags are true.
		if( m_IsComplete && is_complete )
		{
			// The new blocks play their drop animation, and G5_Attribute_Block.Update switches
			// them back to idle and resets their scale when it ends.
			foreach( G5_Block_HD hd in m_pBlocks_HD )
			{				
				G5_Attribute_Block ab2 = hd.m_pBlock.GetComponent<G5_Attribute_Block>();
				ab2.SetAnimation( "drop" );
			}
			
			foreach( G5_Block_HD hd in m_pBlocks_Dump_HD )
			{
				G5_BlockMgr.DestroyObject_DG( hd.m_pBlock );
			}
			
			foreach( G5_Board_HD hd in m_pBoard_HD )
			{
				// Only objects whose target column is negative, which lies outside the grid, are
				// destroyed; the others stay as the new stage's objects.
				if( hd.m_Index.m_Width < 0 )
					G5_BlockMgr.DestroyObject_DG( hd.m_pBoard );
			}
			
			foreach( G5_Layer_HD hd in m_pLayer_HD )
			{
				if( hd.m_Index.m_Width < 0 )					
					G5_BlockMgr.DestroyObject_DG( hd.m_pLayer );
			}
			
			// The move list is cleared after the dump blocks are destroyed. The mouse is
			// re-enabled only here, undoing the lock from FirstExecute.
			G5_BlockMgr.ClearMoveList();
			
			G5_MouseMgr.m_Enable = true;
			G5_BlockMgr.Initialize_NextStage_DG();
			
			// beta3 : 다음스테이지로 이동시 장착중인 아이템 재 반영하도록 함 - 100306			
			if(GlobalMyInfo.m_IsAllStageInstallPayItem)
			{
				G5_BlockMgr.Adjust_EquipItem_Effect();
			}
			
			G5_GameUI.SetPresentMeter_DG ((uint)G5_BlockMgr.m_GameLib.m_ClearMeter_DG);
			
			InspectSerialExplosion(3);
		}
	}
	
	public override void release ()
	{
		
	}

}
