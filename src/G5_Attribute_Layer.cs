/*
 * Drives one layer tile over a board cell: its grid index and object name, its removal with an
 * effect, and the same queued straight-line movement as the board tile. AddNext_ByIndex and
 * AddNext_ByPos append moves to m_qNext. A caller must invoke UpdateMove each frame to advance the
 * first entry, and IsFinishMoving reports an empty queue. Break removes the whole object instead
 * of lowering a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class G5_Attribute_Layer : MonoBehaviour {
	private int 	    m_State			;
	public  int         m_Index_x       ;
	public  int         m_Index_y       ;
    public POINT        m_Index;

    ////////////////////////////

    List<IPosAndAction> m_qNext = new List<IPosAndAction>();

    /// <summary>
    /// The same per-move record as the board tile uses: the rate runs from 0 to 1 at m_Speed per
    /// second.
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
    //------------------------------------------------
    // 부서지기.
    public void Break()
    {
        // Destroy takes effect at the end of the frame, so transform.position can still be read on
        // the next line to place the effect.
        Destroy(gameObject);
        ST<InstantPrefabMgr>.inst().push_ByPos("effect_prefab/g5_layer_del_ef_0", transform.position, false);
    }
    //------------------------------------------------
    // 업데이트.
    private void Update () {
    	
    }
    //------------------------------------------------
    // 배열 자리 입력
    public void SetIndex(POINT _index)
    {   SetIndex(_index.m_Width, _index.m_Height);  }

    public void SetIndex(int _Width, int _Height)
    {
        m_Index_x = _Width;
        m_Index_y = _Height;
        m_Index = new POINT(_Width, _Height);

        // Uses the same height_width naming as CreateLayer, e.g. row 1, column 4 ends in "1_4".
        name = ST<G5_Global>.inst().NameOfField_Layer + _Height + "_" + _Width;
    }
    //------------------------------------------------
    // 처음!!
    public void Start () {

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
        G5_IPos tStart = new G5_IPos();
        G5_IPos tEnd = new G5_IPos();
        tStart.SetIndex(_Start);
        tEnd.SetIndex(_End);
        // G5_IPos turns the grid indices into positions, and the move is queued like one given by
        // position.
        AddNext_ByPos(tStart.Pos, tEnd.Pos, _Speed, _ImmediatelyAction);
    }
    public void AddNext_ByPos(Vector3 _Start, Vector3 _End, float _Speed, bool _ImmediatelyAction)
    {
        IPosAndAction tPositionData     = new IPosAndAction();
        tPositionData.m_StartPos        = _Start;
        tPositionData.m_EndPos          = _End;
        // A move with rate 1 finishes on the first UpdateMove call that reaches it.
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
        // The offset is relative to the current local position, so index (2, 3) shifts the tile by
        // (-2·GapX, -3·GapY) from wherever it is.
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
        // Only the first queued move advances, and later ones wait. An empty queue leaves the tile
        // where it is.
        if (m_qNext.Count > 0)
        {

            // For example, speed 2 at 0.1 s per frame adds 0.2 per call, so the move takes five
            // calls.
            m_qNext[0].AddRate(m_qNext[0].m_Speed * Time.deltaTime);
            IPosAndAction tPosAction = m_qNext[0];

            float tRate = tPosAction.m_Rate;            // Linear.. between 0~1

            // Clamping makes the final frame land exactly on m_EndPos before the entry is dropped.
            if (tRate >= 1 )
            {
                tRate = 1;
                m_qNext.RemoveAt(0);            // 될때까지 기다렸다 삭제..
            }
            Vector2 newPosition = new Vector2();
            
            newPosition = Vector2.Lerp(tPosAction.m_StartPos, tPosAction.m_EndPos, tRate);

            // Unlike the board tile, z is forced to a fixed value, so any z set during placement
            // is replaced on the first UpdateMove call.
            SetPos(newPosition.x, newPosition.y, 3.036951f);

        }
    }
}
