/*
 * Flies the stage's layer pieces onto the board. FirstExecute lists every cell whose layer is not
 * None, in row-major order. Once m_fDelay has passed, each DoExecute spawns the front piece,
 * queues its move from the board's centre index to its own cell, and steps every piece in flight.
 * The command completes only when the list is empty and every spawned piece has stopped, and it
 * then reapplies equipped-item effects and re-enables pausing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Command_BuildingLayer : Command_BlocksMoving
{
	private struct LayerAttribute
	{
		public enum_G5_Layer	_Sort;
		public byte				_Width;
		public byte				_Height;
		
		public LayerAttribute( enum_G5_Layer _sort, byte _width, byte _height )
		{
			_Sort = _sort;
			_Width = _width;
			_Height = _height;
		}
	}
	List< LayerAttribute > 		m_LayerList 	= new List< LayerAttribute >();
	List< G5_Attribute_Layer >	m_MovingList 	= new List< G5_Attribute_Layer >() ;		// 무빙이 끝나지 않은 레이어들

	private float m_fDelay;
	private float m_Time;	
	
	public Command_BuildingLayer( ref CommandList _CommandList, float _delay ) : base( ref _CommandList )
	{
		m_fDelay = _delay;
		m_Time = 0.0f;
	}
	
	~Command_BuildingLayer()
	{
		if( m_LayerList != null )
		{
		    m_LayerList.Clear();
		    m_LayerList = null;
	    }
		
		if( m_MovingList != null )
		{
		    m_MovingList.Clear();
		    m_MovingList = null;
	    }		
	}
	
	protected override void FirstExecute()
	{
		m_IsFirst = false;
		int width = G5_Global.m_TotalCountWidth;
    	int height = G5_Global.m_TotalCountHeight;
	    for( byte h = 0; h < height; ++h )
	    {
	        for( byte w = 0; w < width; ++w )
	        {
				enum_G5_Layer layer = G5_BlockMgr.m_GameLib.m_Board[h,w].m_eLayer;
				if( layer != enum_G5_Layer.eG5_Layer_None )
				{
				    m_LayerList.Add( new LayerAttribute( layer, w, h ) );
			    }
			}
		}
		m_IsComplete = false;
	}
	
	protected override void DoExecute()
	{
	    // m_Time is never reset, so after the delay one piece is launched on every call.
	    m_Time += Time.deltaTime;				// 딜레이 체크
	
	    if( m_Time < m_fDelay )					// 아직 딜레이가 지나지 않았다면
	        return;
		
		if( m_LayerList.Count != 0 )
		{
			G5_IPos idx = new G5_IPos( m_LayerList[0]._Width, m_LayerList[0]._Height );
			G5_IPos g_center = new G5_IPos( ST<G5_Global>.inst().GetCenterIndex() );
			
			GameObject spare_layer = ST<G5_GameObjMgr>.inst().CreateLayer( m_LayerList[0]._Sort, m_LayerList.Count );
			
			G5_Attribute_Layer layer = spare_layer.GetComponent< G5_Attribute_Layer >();
	   	 	layer.Initialize();
			
			// The piece's index is set to its target cell before it is placed at the centre, and
			// the queued move runs from the centre index to that target.
			layer.SetIndex( idx.Index );
			layer.SetPos_ByIndex( g_center.Index.m_Width, g_center.Index.m_Height );
		
			bool is_im = false;
		
			layer.AddNext_ByIndex( g_center.Index, idx.Index, 6.0f, is_im );
		    m_LayerList.RemoveAt(0);
			
			m_MovingList.Add( layer );
			if(GlobalMyInfo.mSoundOn)
				ST<InstantPrefabMgr>.inst().push( "sound/g5_sound_shuffle" );
		}
		
		// With no layers at all, nothing is moving here, so the command completes on the first
		// call after the delay.
		bool is_complete = true;
		foreach( G5_Attribute_Layer l in m_MovingList )
		{
			l.UpdateMove();
			if( !l.IsFinishMoving() )
			{
				is_complete = false;
			}	
		}
	
		if( m_LayerList.Count != 0 )
			is_complete = false;
		
		m_IsComplete = is_complete;

		if(m_IsComplete)
		{
			G5_BlockMgr.Adjust_EquipItem_Effect();
			G5_Pause.Enable(true);
		}
	}
}
