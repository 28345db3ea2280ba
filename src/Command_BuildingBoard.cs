/*
 * Animates the board tiles into place at stage start. FirstExecute creates a tile for every grid
 * cell, builds each non-empty cell as a Clear tile and records those whose real state lies beyond
 * Clear. DoExecute then raises the recorded tiles one visual state per call, one tile at a time,
 * and pauses m_fDelay between passes until every tile has reached its target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Command_BuildingBoard : Command_BlocksMoving
{
	/// <summary>
	/// Index into m_BoardList of the next tile to raise; it stays put when a tile finishes, because
	/// Remove shifts the following tile into that slot.
	/// </summary>
	private int count;
	private float m_SoundTime = 0.0f;
	private float m_SoundGap = 0.05f;
	
	private float m_fDelay = 0.5f;
	private float m_Time = 0.5f;			// 0.5초(초기 지연시간)
	
	private struct BuildingItem
	{
		public GameObject 	_BoardItem;
		public enum_G5_Board 	_BoardState;

		public BuildingItem( GameObject _item, enum_G5_Board _state )
		{
			_BoardItem	= _item;
			_BoardState	= _state;
		}
	}
	
	List< BuildingItem > m_BoardList = new List< BuildingItem >();
	
	public Command_BuildingBoard( ref CommandList _CommandList ) : base( ref _CommandList )
	{
	}
	
	~Command_BuildingBoard( )
	{
		if( m_BoardList != null )
		{
		    m_BoardList.Clear( );
		    m_BoardList = null;
	    }		
  	}
	
	protected override void FirstExecute()
	{		
		m_IsFirst = false;
		ST<G5_GameObjMgr>.inst().SetTransform( ST<G5_Global>.inst().m_InitializePos_Block );
		
		int width = G5_Global.m_TotalCountWidth;
    	int height = G5_Global.m_TotalCountHeight;
	    for( byte h = 0; h < height; ++h )
	    {
	        for( byte w = 0; w < width; ++w )
	        {
				enum_G5_Board board_state = G5_BlockMgr.m_GameLib.m_Board[h,w].m_eBoard;
				if( board_state == enum_G5_Board.eG5_Board_None )
				{
				    ST<G5_GameObjMgr>.inst().CreateBoard( w, h, enum_G5_Board.eG5_Board_None );
				}				
				else
				{
				    GameObject o = ST<G5_GameObjMgr>.inst().CreateBoard( w, h, enum_G5_Board.eG5_Board_Clear, true );
					
					if( (int)board_state > (int)enum_G5_Board.eG5_Board_Clear )
					    m_BoardList.Add( new BuildingItem( o, board_state ) );
				}
	        }
		}			
		m_Time += Time.deltaTime;		// 무조건 1개는 바로 출력하도록 초기값을 설정함 - 100190
		
		m_IsComplete = false;
	}

	protected override void DoExecute()
	{
		m_Time += Time.deltaTime;

		if( m_Time < m_fDelay )
		    return;

		m_SoundTime += Time.deltaTime;
		
		if( m_BoardList.Count == 0 )
		{
		    m_IsComplete = true;
		}
		else
		{	
        	BuildingItem item = m_BoardList[count];
        	
        	G5_Attribute_Board ab = item._BoardItem.GetComponent<G5_Attribute_Board>();
			if( ab && ab.m_State < (int)item._BoardState )
			{
			    int state_id = ab.m_State+1;
				ab.ForVisual( (byte)state_id );
				if( state_id >= (int)item._BoardState )
				{
					m_BoardList.Remove( item );
				}
				else
				{
					count++;
				}

        		// The shuffle sound is throttled: a raise plays it only when more than m_SoundGap
        		// seconds of post-delay time have built up since the last one.
        		if( m_SoundTime > m_SoundGap )
				{
					m_SoundTime = 0.0f;
					if(GlobalMyInfo.mSoundOn)
						ST<InstantPrefabMgr>.inst().push( "sound/g5_sound_shuffle" );
				}
        		
				// End of a pass: resetting m_Time makes the next pass wait m_fDelay again.
				// Example: A is two steps short and B one. A rises (count 1); B rises and is
				// removed, and 1 ≥ 1 resets. After 0.5 s A rises and is removed; after another 0.5
				// s the empty list completes.
				if( count >= m_BoardList.Count )
				{
					m_Time = 0.0f;
					count = 0;
				}
			}
		}
	}
}
