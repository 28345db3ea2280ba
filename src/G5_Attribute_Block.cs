/*
 * Component on each block object that holds the block's kind, its grid index and a queue of
 * pending moves. Commands queue moves with AddNext_ByIndex or AddNext_ByPos and call UpdateMove or
 * UpdateThrowItemMove each frame to step the front move. They treat IsFinishMoving as done when
 * the queue is empty. Animation changes go through SetAnimation, and Update returns a finished
 * drop animation to idle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class G5_Attribute_Block : MonoBehaviour
{
	public enum_G5_Block m_Sort;
	
	public int m_Index_x;
	public int m_Index_y;
	public POINT m_Index;
	
	public bool m_IsRegenerate;
	
	bool mIsDropAni;
	
	public void SetRegenerate(bool _Is)
	{
		m_IsRegenerate = _Is;
	}
	
	public void SetIndex( POINT _index )
	{
	    SetIndex( _index.m_Width, _index.m_Height );
	}
	
	/// <summary>
	/// Stores the index as x, y and a POINT. It renames the object NameOfField_Block + row + "_" +
	/// column, the name that Command_GuideOpen matches by prefix.
	/// </summary>
	public void SetIndex(int _Width, int _Height)
	{
		m_Index_x = _Width;
		m_Index_y = _Height;
		m_Index = new POINT(_Width, _Height);
		this.transform.name = ST<G5_Global>.inst().NameOfField_Block
							+ _Height 
							+ "_" 
							+ _Width;
	}

	public void Break( bool _DefaultEffect )
	{
		if( _DefaultEffect )
		{
			// 이펙트 직접 만들지 않고 외부에서 명령
			string block_Name = ST<G5_BlockNameRule>.inst().getBlockID_DelEffect( m_Sort, G5_GameUI.m_BlockSetNum);
			G5_BlockMgr.MakeDelEffect( block_Name, this.transform.position );	
		}
		
	}

	public void Start( )
	{
	}
	
	public void Initialize( )
	{
		SetRegenerate(false);
	}
	
	/// <summary>
	/// Mouse_On only selects this cell and leaves the animation alone; any other ID clears the
	/// selection before playing.
	/// </summary>
	public void SetAnimation( string _ID )
	{
		if(_ID == "Mouse_On")
		{
			G5_SelectMgr.On(m_Index);
			return;
		}
		else
		{
			G5_SelectMgr.Off();
		}
		
		if( !this.animation.clip.Equals(_ID) )
		{			
			this.animation.Play( _ID );
			mIsDropAni = _ID == "drop";
		}
	}
	
	public class IPosAndAction
    {
        public Vector2 m_StartPos = new Vector2( );
        public Vector2 m_EndPos = new Vector2( );
        public float m_Speed = new float();

        public float m_Rate{ get; set; }
        public void AddRate( float _Amount )
        {
            m_Rate += _Amount;
        }
    }

    /// <summary>
    /// Only the front entry is stepped, and each later entry starts when the one ahead of it
    /// finishes.
    /// </summary>
    private List< IPosAndAction > m_qNext = new List< IPosAndAction >();

    public void AddNext_ByIndex( POINT _Start, POINT _End, float _Speed, bool _ImmediatelyAction )
    {
        G5_IPos _start_iPos = new G5_IPos();
        G5_IPos _end_iPos = new G5_IPos();

        _start_iPos.SetIndex( _Start );
        _end_iPos.SetIndex( _End );

        AddNext_ByPos( _start_iPos.Pos, _end_iPos.Pos, _Speed, _ImmediatelyAction );
    }

    public void AddNext_ByPos( Vector3 _Start, Vector3 _End, float _Speed, bool _ImmediatelyAction )
    {
        IPosAndAction node = new IPosAndAction();
        node.m_StartPos = _Start;
        node.m_EndPos = _End;
        
        // A rate of 1 makes the next update place the block at the end point and drop the entry in
        // one call.
        if( _ImmediatelyAction )
            node.m_Rate = 1.0f;
        else
            node.m_Rate = 0.0f;
        
        node.m_Speed = _Speed;
        m_qNext.Add( node );
    }
	
	public void SetPos( float _x, float _y, float _z)
	{
		Vector3 _Pos = new Vector3( _x, _y, _z );
		this.transform.position = _Pos;
	}
	
	public void SetPos_ByIndex( int _Width, int _Height )
	{
	    TranslatePos( _Width * -G5_Global.m_GapX, _Height * -G5_Global.m_GapY );
	}
	
	public void SetPos_ByIndex( POINT _pt )
	{
	    SetPos_ByIndex( _pt.m_Width, _pt.m_Height );
	}
	
	public void TranslatePos( float _x, float _y )
	{
		TranslatePos( new Vector3( _x, _y, this.transform.position.z ) );
	}
	
	public void TranslatePos( Vector3 _Pos )
	{
		this.transform.Translate( _Pos );
	}
    public bool IsFinishMoving()
    {
        return ( m_qNext.Count == 0 );
    }
	
    // parent에서 등속 운동을 계산해 주기 바람.
    public void UpdateMove()
    {
        if ( m_qNext.Count > 0 )
        {
            // Speed is rate per second. At speed 6 and 60 frames per second, the rate grows 0.1
            // per frame, so the move ends after about ten frames.
            m_qNext[0].AddRate( m_qNext[0].m_Speed * Time.deltaTime );

            IPosAndAction node = m_qNext[0];

            float rate = node.m_Rate;
			// The entry is removed before the position is set, but the captured node still
			// supplies the end point, so the block lands exactly on it.
			if( rate >= 1 )
            {
                rate = 1;
                m_qNext.RemoveAt( 0 );              
				SetRegenerate(false);				
            }

            Vector2 pos;

            pos = new Vector2();
            pos = Vector2.Lerp( node.m_StartPos, node.m_EndPos, rate );
            transform.position = new Vector3( pos.x, pos.y, transform.position.z );
        }
    }
	public void UpdateThrowItemMove()
    {
        if( m_qNext.Count > 0 )
        {
            // Here the rate grows by 0.3 × speed × deltaTime and the speed rises by 1 each call,
            // so the move accelerates. Slerp treats the points as vectors from the origin, so the
            // path curves, and z is fixed at 8.
            m_qNext[0].AddRate( m_qNext[0].m_Speed * Time.deltaTime * 0.3f );
			m_qNext[0].m_Speed += 1.0f;
			
            IPosAndAction node = m_qNext[0];

            float rate = node.m_Rate;
			if( rate >= 1 )
            {
                rate = 1;
                m_qNext.RemoveAt( 0 );              
				SetRegenerate(false);				
            }

            Vector3 pos;

            pos = new Vector3() ;
            pos = Vector3.Slerp(node.m_StartPos, node.m_EndPos, rate);				
            SetPos( pos.x, pos.y, 8);
        }
    }
	public void Update( )
	{
		if( mIsDropAni && !animation.IsPlaying( "drop" ) )
		{
			SetAnimation( "idle" );
			transform.localScale = Vector3.one;
			mIsDropAni = false;
		}
	}
}
