/*
 * Drives one board tile: its damage level (shown by playing an animation clip named from that
 * level), its grid index and object name, and a queue of straight-line moves. AddNext_ByIndex or
 * AddNext_ByPos appends moves to m_qNext. They play only when a caller invokes UpdateMove each
 * frame, which advances the first entry and drops it once it reaches its end. IsFinishMoving
 * reports when the queue is empty. Break lowers the level by one and spawns an effect, while
 * SetState and ForVisual set the level directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class G5_Attribute_Board : MonoBehaviour {
	/// <summary>
	/// Damage level. Break stops at 0, and the value picks the clip "Level" + m_State.
	/// </summary>
	public  int 	    m_State;
    /// <summary>
    /// CreateBoard sets this for the None sort, and such boards get no level clip there.
    /// </summary>
    public bool m_IsDefaultBoard;
    /// <summary>
    /// Screen-space position, filled only by SetPosList.
    /// </summary>
    public Vector3      BoardScreenPos;
	public  int         m_Index_x;
	public int          m_Index_y;
    public POINT        m_Index;
    
    ////////////////////////////

    List<IPosAndAction> m_qNext = new List<IPosAndAction>();

    /// <summary>
    /// One queued move. m_Rate runs from 0 toward 1 at m_Speed per second, and the tile is lerped
    /// from m_StartPos to m_EndPos by that rate.
    /// </summary>
    public class IPosAndAction
    {
        public float m_Rate { get; set; }
        public Vector2 m_StartPos;						// 이동될 좌표
        public Vector2 m_EndPos;
        public float m_Speed;
        public void AddRate( float _Amount )
        {
            m_Rate += _Amount;
        }
    }
    public void Destroy()
    {
        // The object is removed at once rather than at the end of the frame.
        DestroyImmediate(gameObject);
    }
    //------------------------------------------------
    // m_State 변경.
    public void SetState(byte _Level)
    {
        m_State = _Level;
        string PlayName = "Level" + _Level;
        // The clip name is built from the level, e.g. level 2 plays "Level2".
        animation.Play(PlayName);
    }
    //------------------------------------------------
    // m_State 변경.
    public void ForVisual(byte _Level)
    {
        m_State = _Level;
        // Uses the "Level_s" clip set, e.g. level 3 plays "Level_s3". CreateBoard picks this path
        // when _bVisual is true.
        string PlayName = "Level_s" + _Level;
        animation.Play(PlayName);
    }
    //------------------------------------------------
    // 부서지기.
    public void Break()
    {
        // A board already at level 0 has nothing left to break, so no effect spawns and the level
        // stays at 0.
        if (m_State <= 0)
            return;

        // The effect is chosen by the level before the decrement: at level 2 this spawns
        // g5_board_del_ef_2 and then plays "Level1".
        string tChangeName = "effect_prefab/g5_board_del_ef_" + m_State;
        ST<InstantPrefabMgr>.inst().push_ByPos(tChangeName, transform.position, false);

        m_State--;
        string PlayName = "Level" + m_State;
        animation.Play(PlayName);
    }
    //------------------------------------------------
    // 배열 자리 입력
    public void SetIndex(POINT _index)
    {   SetIndex(_index.m_Width, _index.m_Height);  }
  
    /// <summary>
    /// Same as SetIndex, but leaves the object name alone, because CreateBoard names the object
    /// itself.
    /// </summary>
    public void SetBoardIndex(int _Width, int _Height)
    {
        m_Index_x = _Width;
        m_Index_y = _Height;
        m_Index   = new POINT(_Width, _Height);

    }
    public void SetPosList()
    {
        BoardScreenPos = Camera.main.WorldToScreenPoint(transform.position);
    }
    public void SetIndex(int _Width, int _Height)
    {
        m_Index_x = _Width;
        m_Index_y = _Height;
        m_Index   = new POINT(_Width, _Height);
        
        // The height_width name format matches the one CreateBoard gives, e.g. row 3, column 2
        // ends in "3_2".
        name = ST<G5_Global>.inst().NameOfField_Board + _Height + "_" + _Width;
    }
    //------------------------------------------------
    // 처음!!
    public void Start () {
        animation.Rewind();
 	}
    //------------------------------------------------
    public void Initialize()
    {
    }

    //------------------------------------------------
    // 향후 이동. ( ByIndex)
	// 향후 이동. (증감)
    public void AddNext_ByIndex(POINT _Start, POINT _End, float _Speed, bool _ImmediatelyAction)
    {
        G5_IPos tStart  = new G5_IPos();
        G5_IPos tEnd    = new G5_IPos();
        tStart.SetIndex(_Start);
        tEnd.SetIndex(_End);
        // G5_IPos turns the grid indices into positions, and the move is then queued like any
        // other.
        AddNext_ByPos(tStart.Pos, tEnd.Pos, _Speed, _ImmediatelyAction);
    }
    public void AddNext_ByPos(Vector3 _Start, Vector3 _End, float _Speed, bool _ImmediatelyAction)
    {
        // _Start and _End are stored as Vector2, so their z is dropped.
        IPosAndAction tPositionData     = new IPosAndAction();       
        tPositionData.m_StartPos        = _Start;
        tPositionData.m_EndPos          = _End;

        // An immediate move starts at rate 1, so the first UpdateMove that reaches it snaps the
        // tile to _End and removes the entry.
        if (_ImmediatelyAction )
        {
            tPositionData.m_Rate       = 1;       // rate를 마지막으로!! 그래야 이걸 즉시 실행 가능.
        }
        else
        {
            tPositionData.m_Rate       = 0;
        }
        tPositionData.m_Speed           = _Speed;

        m_qNext.Add(tPositionData);
        
    }
    //------------------------------------------------
    // 얼만큼 이동?
    public void SetPos(float _x, float _y, float _z)
    {
        Vector3 Pos = new Vector3(_x, _y, _z);
        this.transform.position = Pos;
    }
    //------------------------------------------------
    // 인덱스를 이용하여 포지션으로 재수정.
    public void SetPos_ByIndex(int _Width, int _Height)
    {
        // Translate is relative and works in local space, so this adds the offset to where the
        // object already is. Index (2, 3) moves it by (-2·GapX, -3·GapY), and calling it twice
        // doubles that.
        TranslatePos(_Width * -G5_Global.m_GapX, _Height * -G5_Global.m_GapY);
    }
    public void SetPos_ByIndex(POINT _pt)
    {
        SetPos_ByIndex(_pt.m_Width, _pt.m_Height);
    }
    //------------------------------------------------
    // 즉시 변화
    public void TranslatePos(float _x, float _y)
    {
        TranslatePos(new Vector3(_x, _y, 0f));
    }
    public void TranslatePos(Vector3 _Pos)
    {
        this.transform.Translate(_Pos);
    }
    //------------------------------------------------
    // 이동 완료인지 확인.
    public bool IsFinishMoving()
    {
        return (m_qNext.Count == 0);
    }
    //------------------------------------------------
    // 움직임에 따른 업데이트.
    public void UpdateMove()
    {
        // Only the first entry advances, and later moves wait until it completes. With an empty
        // queue the position is left untouched.
        if (m_qNext.Count > 0)
        {
            // The rate grows by speed times frame time. For example, speed 4 at 0.05 s per frame
            // adds 0.2 per call, so the move ends on the fifth call.
            m_qNext[0].AddRate(m_qNext[0].m_Speed * Time.deltaTime);
            IPosAndAction tPosAction = m_qNext[0];

            float tRate = tPosAction.m_Rate;            // Linear.. between 0~1

            // Clamping to 1 makes the last frame land exactly on m_EndPos even when the rate
            // overshoots. The entry is removed, but the local reference still drives this frame's
            // position.
            if (tRate >= 1 )
            {
                tRate = 1;
                m_qNext.RemoveAt(0);            // 될때까지 기다렸다 삭제..
            }
            Vector2 newPosition = new Vector2();
            
            newPosition = Vector2.Lerp(tPosAction.m_StartPos, tPosAction.m_EndPos, tRate);

            // z is taken from the current position because the queued points are 2D.
            SetPos(newPosition.x, newPosition.y, transform.position.z);
        }
    }
}
