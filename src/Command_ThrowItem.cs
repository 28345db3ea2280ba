/*
 * Throws the item blocks collected by G5_BlockMgr along curved paths and breaks each one where its
 * move ends. FirstExecute fetches the items, credits their time bonus, locks the mouse and queues
 * one move per block. DoExecute releases one more item every 0.2 s, steps every released item and
 * breaks each one whose move has finished. The command completes once all items are released and
 * none is still in flight.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Command_ThrowItem : Command_BlocksMoving
{
	protected List< G5_Block_HD > m_pItems_HD = null;
	
	private float m_ThrowGapTime = 0;
	private int m_ThrowCount = 0;			// 0.2초에 한개씩 처리함 - 100201
	
	/// <summary>
	/// Indices of items already broken, so that a finished item is neither stepped nor broken
	/// twice.
	/// </summary>
	List<int> m_IndexList = new List<int>();

	public Command_ThrowItem( ref CommandList _CommandList ) : base(ref _CommandList)
	{		
		m_pItems_HD = new List< G5_Block_HD >();
	}
	
	~Command_ThrowItem( )
	{
		m_pItems_HD = null;
  	}

	protected override void FirstExecute()
	{
		G5_BlockMgr.GetBlockList_ByThrowItem( ref m_pItems_HD );
		
		if( m_pItems_HD.Count > 0 )
		{		
			// 아이템 사용, 실패에 무관하게 아이템으로 인한 시간 증가 - 100221
			IncreaseTimeByItem( );	
			
			// Starting at 1 releases the first item at once instead of after the first 0.2 s gap.
			m_ThrowCount = 1;	// 최초 1번은 유무와 관계없이 다시 만들기 한번 있고 이를 이벤트로 처리한다. - 100202
		}
		
		G5_MouseMgr.m_Enable = false;
		
		Push_IgnoreList( );
		
	    m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfThrowItem;

		foreach( G5_Block_HD hd in m_pItems_HD )
		{	
			if( hd == null )
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_pBHD Not Exist!!");				
				continue;
			}
			
			if( hd.m_pBlock != null )
			{			
				G5_Attribute_Block ab = hd.m_pBlock.GetComponent<G5_Attribute_Block>();
				ab.SetIndex( hd.m_Index );
				// Moves are queued by world position and stepped with UpdateThrowItemMove rather
				// than UpdateMove.
				ab.AddNext_ByPos( hd.m_Start.Pos, hd.m_End.Pos, m_MovingSpeed, hd.m_ImmediatelyAction );
			}
		}
		
		m_IsFirst = false;
	}
	
	protected override void DoExecute()
	{
		m_ThrowGapTime += Time.deltaTime;
		// Example with three items: the first is released at start, the second once more than 0.2
		// s has passed, and the third after another such gap; m_ThrowCount then stays at 3.
		if(m_ThrowGapTime > 0.2f && m_ThrowCount < m_pItems_HD.Count)
		{
			m_ThrowCount++;
			m_ThrowGapTime = 0;
		}
		
		// With no items the loop does nothing, and m_ThrowCount 0 equals the count 0, so the
		// command completes on its first call.
		bool is_complete = true;
		
		// 이동이 완료 되었다면 제거해준다.			
		for(int i = 0; i < m_ThrowCount; i++)
		{			
			bool bUpdate = true;
			
			foreach(int num in m_IndexList)
			{
				if(num == i)
					bUpdate = false;
			}
			
			if(bUpdate && m_pItems_HD[i] != null)
			{
				if( m_pItems_HD[i].m_pBlock )
				{			
					G5_Attribute_Block ab = m_pItems_HD[i].m_pBlock.GetComponent<G5_Attribute_Block>();
					if( ab )
						ab.UpdateThrowItemMove();
				}
				
				
				if(m_pItems_HD[i].m_pBlock == null)
					continue;
				
				// Items flagged for immediate action are still stepped, but they never hold back
				// completion and are never broken here.
				if(m_pItems_HD[i].m_ImmediatelyAction)
					continue;
				
				if( m_pItems_HD[i].m_pBlock.GetComponent<G5_Attribute_Block>() == null )
					continue;				
				
				if( !m_pItems_HD[i].m_pBlock.GetComponent<G5_Attribute_Block>().IsFinishMoving() )
				{
					is_complete = false;
				}
				else
				{
					m_IndexList.Add(i);
					G5_BlockMgr.Break_ThrowBlock( m_pItems_HD[i].m_pBlock, false );
					
					Vector3 pos = new Vector3(6.1f, -5.251455f, 10f);
					ST<InstantPrefabMgr>.inst().push_ByPos( "effect_prefab/g5_item_in", pos, false);
				}
			}
		}
		
		// Completion also waits until every item has been released.
		m_IsComplete = is_complete && m_ThrowCount >= m_pItems_HD.Count;
		
		// 모든 움직임이 끝나면 초기화 해버림
		if( m_IsComplete )
		{
			m_ThrowGapTime = 0;
			m_ThrowCount = 0;
		}
	}
	
	public override void release ()
	{
		
	}
	
	/// <summary>
	/// Sums the per-kind bonus seconds for every non-null item. Kinds without a case add nothing,
	/// and the total is passed on even when it is zero.
	/// </summary>
	private void IncreaseTimeByItem()
	{
		int item_secound = 0;
		
		for(int i = 0 ; i < m_pItems_HD.Count ; i++)
		{
			if( m_pItems_HD[i] == null )
				continue;
			
			switch( m_pItems_HD[i].m_SortOfBlock )
			{
			
			case enum_G5_Block.eG5_Block_Lightning:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_LightningSecond;
				break;
	
			case enum_G5_Block.eG5_Block_Ice:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_IceSecond;
				break;
			
			case enum_G5_Block.eG5_Block_Fire:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_FireSecond;
				break;
			
			case enum_G5_Block.eG5_Block_Timer:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_TimerSecond;
				break;
			
			case enum_G5_Block.eG5_Block_ThunderBolt:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_ThunderBoltSecond;
				break;
			
			case enum_G5_Block.eG5_Block_Blizzard:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_BlizzardSecond;
				break;
			
			case enum_G5_Block.eG5_Block_Meteo:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_MeteoSecond;
				break;
			
			case enum_G5_Block.eG5_Block_TimeMachine:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_TimeMachineSecond;
				break;
			
			case enum_G5_Block.eG5_Block_TimeUp1:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_TimeUpItem1Second;
				break;
			
			case enum_G5_Block.eG5_Block_TimeUp2:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_TimeUpItem2Second;
				break;
			
			case enum_G5_Block.eG5_Block_TimeUp3:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_TimeUpItem3Second;
				break;
			
			case enum_G5_Block.eG5_Block_TimeUp4:
				item_secound += ST<G5_Item_Manager>.inst().m_ItemSecSet.m_TimeUpItem4Second;
				break;
			}
		}//for(i)
		
		G5_GameUI.AddDecreaseTime(item_secound);
	}//IncreaseTimeByItem(..)
}
