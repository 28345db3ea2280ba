/*
 * Turns mouse and touch input into picks, swap requests and item uses, keeping its state in static
 * fields shared between calls. Update is the per-frame entry point. A press raycasts from
 * Camera.main, matches the hit object's name against the layer, block and board prefixes from
 * G5_Global, and records the pick, its grid index and the press position and time. Holding the
 * button derives a drag direction, and a release can still request a swap. G5_BlockMgr.CheckSwap
 * gets mode 0 for a tap onto a neighbour, 1 for a drag and 2 for a release. Initialize creates
 * m_ClickedIPos, which the pick and cancel paths dereference.
 */
using System.Collections.Generic;
using UnityEngine;

public static class G5_MouseMgr
{
    /// <summary>
    /// Window in seconds used by both double-click paths: DoubleClickEvent compares it with
    /// Time.time minus timeLapse, CheckDoubleClickTime with Time.time minus oldClickTime.
    /// </summary>
    private const float doubleClickTime = 0.3f; // our MaxDuration of double
    private const int doubleClickCount = 2; // how many clicks
    /// <summary>
    /// Grid index of the current pick. Initialize replaces it with a new instance and
    /// CancelClickedObj zeroes it. The game library gets it by ref and may move it before a swap.
    /// </summary>
    public static G5_IPos m_ClickedIPos;
    /// <summary>
    /// Swap direction for the current gesture. CheckNearBlock and the drag and release branches of
    /// Update write it as a side effect. None means no swap.
    /// </summary>
    public static enum_G5_Move_Direction m_eDirectionOfDragged;

    /// <summary>
    /// Update's press branch sets at most one of these two. The item and double-click paths may
    /// also store a layer or board object in m_PickedBlockObject.
    /// </summary>
    static GameObject m_PickedBlockObject;
    static GameObject m_PickedBoardObject;
    /// <summary>
    /// Screen position of the last press that got to the end of the press branch. It is the origin
    /// for screen-space drag directions, and the release branch tests it again with
    /// IsPositionOn_Block.
    /// </summary>
    static Vector3 m_vClickedPos = new Vector3();
    /// <summary>
    /// Latest screen position seen while pressed. The release branch compares it with m_vClickedPos
    /// to tell a tap from a drag.
    /// </summary>
    static Vector3 m_vLastMousePos = new Vector3();
    /// <summary>
    /// Time.time of the last press that was recorded; CheckDoubleClickTime reads it on the next
    /// press.
    /// </summary>
    static float oldClickTime = 0;

    static G5_IPos m_FirstTappedPosForBTS = new G5_IPos();

    /// <summary>
    /// Set on every pressed or held frame and cleared by the release branch, so that branch runs
    /// once per gesture.
    /// </summary>
    static bool m_PickedClick;
    /// <summary>
    /// Releases counted toward a double-click: 0 or 1 between calls, and 2 only briefly before it
    /// resets.
    /// </summary>
    static double clickCount = 0;
    /// <summary>
    /// Time of the release that started the current pair; set in DoubleClickEvent and reset
    /// here.
    /// </summary>
    static float timeLapse = 0;
    /// <summary>
    /// Set when a second release lands inside the window. It is cleared on each release and when
    /// IsDoubleClikEvent reads it.
    /// </summary>
    static bool m_IsDoubleClick = false;
    /// <summary>
    /// When false, Update and DoubleClickEvent return at once.
    /// </summary>
    public static bool m_Enable;
    /// <summary>
    /// When false, a press still handles item use from the inventory but stops before the
    /// double-click and swap handling.
    /// </summary>
    public static bool m_EnableSwapping;

    public static void RefreshMousePos()
    {
    }

    /// <summary>
    /// Resets the picks, the double-click counters and both enable flags. Positions, the press time
    /// and the drag direction are not reset.
    /// </summary>
    public static void Initialize()
    {
        m_Enable = true;
        m_EnableSwapping = true;
        
        m_ClickedIPos = new G5_IPos();
       

        m_PickedBlockObject = null;
        m_PickedBoardObject = null;
        m_PickedClick = false;


        timeLapse = 0;
        clickCount = 0;
        m_IsDoubleClick = false;
    }

    /// <summary>
    /// Drops the current pick. A picked block's G5_Attribute_Block goes back to the idle animation,
    /// both picks clear, and the clicked index and last mouse position go to zero. m_vClickedPos
    /// and oldClickTime are left alone, so double-click timing survives a cancel.
    /// </summary>
    public static void CancelClickedObj()
    {
        if ( m_PickedBlockObject )
        {
            G5_Attribute_Block _pAttribute = m_PickedBlockObject.GetComponent< G5_Attribute_Block >();
            if ( _pAttribute )
            {
                _pAttribute.SetAnimation( "idle" );
            }
        }

        m_PickedBlockObject = null;
        m_PickedBoardObject = null;
        m_PickedClick = false;

        m_ClickedIPos.SetPos( new Vector3(0, 0, 0) );

        m_vLastMousePos.x = 0;
        m_vLastMousePos.y = 0;
        m_vLastMousePos.z = 0;
    }

    /// <summary>
    /// Call once per frame; only frames where the left button is released move the count. Example:
    /// releases at 1.0 and 1.2 seconds are 0.2 apart, which is inside 0.3, so the count reaches 2,
    /// resets to 0 and raises the flag. A second release at 1.5 instead restarts the window from
    /// 1.5 and leaves the count at 1.
    /// </summary>
    public static void DoubleClickEvent()
    {
        if ( m_Enable == false ) return;

        if ( Input.GetMouseButtonUp( 0 ) )
        {
            // The flag lasts only until the next release, even if no caller read it.
            m_IsDoubleClick = false;

            if ( clickCount == 0 )
            {
                timeLapse = Time.time;
                clickCount += 1;
            }
            else if ( clickCount == 1)
            {
                if ( Time.time - timeLapse > doubleClickTime )
                {
                    timeLapse = Time.time;
                }
                else
                {
                    clickCount += 1;
                }
            }

            if ( clickCount == 2 )
            {
                clickCount = 0;
                m_IsDoubleClick = true;
            }
        }
    }

    //아이템 
    public static bool __ByBomb( out POINT _pt )
    {
        _pt = null;

        GameObject _Obj = null;
        // Tries the layer, block and board prefixes in that order, with one raycast per try, and
        // does not look at button state. The first match's world position is turned into a grid
        // index through G5_IPos.SetPos. On no match it returns false and _pt stays null.
        if ( GetRightClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Layer ) ||
             GetRightClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Block ) ||
             GetRightClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Board ) )
        {
            G5_IPos _IPos = new G5_IPos();
            _IPos.SetPos( _Obj.transform.position );

            _pt = _IPos.Index;

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Picks a direction from a grid-index offset by using the axis with the larger magnitude. Ties
    /// go to the y axis, and a zero offset gives None. Unlike the screen-space overload, a positive
    /// y maps to Down here. Example: an offset of (1, -3) has the larger magnitude on y, and y is
    /// negative, so the result is Up.
    /// </summary>
    static enum_G5_Move_Direction GetDirectionByPos( int x, int y )
    {
        enum_G5_Move_Direction Direction = enum_G5_Move_Direction.eG5_Move_Direction_None;
        
        if ( Mathf.Abs( x ) > Mathf.Abs( y ) )
        {
            if ( x < 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Left;
            }
            else if ( x > 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Right;
            }
        }
        else
        {
            if ( y > 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Down;
            }
            else if ( y < 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Up;
            }
        }

        return Direction;
    }

    /// <summary>
    /// Picks a direction from the screen movement between two points. If both components are under
    /// 8 pixels the result is None; otherwise the larger axis wins, and a positive y means Up.
    /// Example: from (100, 200) to (103, 215) the offset is (3, 15); y dominates and is positive,
    /// so the result is Up.
    /// </summary>
    static enum_G5_Move_Direction GetDirectionByPos( Vector3 _prev, Vector3 _next, float _senstiveness )
    {
        _senstiveness = 8f;

        enum_G5_Move_Direction Direction = enum_G5_Move_Direction.eG5_Move_Direction_None;
        _next = _next - _prev;

        if ( Mathf.Abs( _next.x ) < _senstiveness && Mathf.Abs( _next.y ) < _senstiveness ) return Direction;

        if (Mathf.Abs(_next.x) > Mathf.Abs(_next.y))
        {
            if ( _next.x < 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Left;
            }
            else if ( _next.x > 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Right;
            }
        }
        else
        {
            if ( _next.y > 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Up;
            }
            else if ( _next.y < 0 )
            {
                Direction = enum_G5_Move_Direction.eG5_Move_Direction_Down;
            }
        }

        return Direction;
    }
    
    /// <summary>
    /// True only on the frame the left button goes down and the ray hits an object whose name
    /// starts with _TargetName. The length test keeps Substring from throwing on shorter names.
    /// </summary>
    public static bool GetClickedObj_ByName( out GameObject _Obj, string _TargetName )
    {
        if( GetLButtonDown_Obj( out _Obj ) == false )  return false;                        // 클릭이 이뤄졌나요?
        if( _Obj == null ) return false;                                                    // 클릭한 대상이 없어요?
        if( _Obj.name.Length < _TargetName.Length ) return false;                           // 입력한 문자열의 길이보다, 대상의 문자열 길이가 작다.. !?!? 그럴 수가
        if( _Obj.name.Substring( 0, _TargetName.Length ).Equals( _TargetName ) == false ) return false;   // 대상이 다른 놈들이에요.. Returns false if the substring is not at the beginning of this instance.

        return true;
    }


    /// <summary>
    /// Reports whether the left button went down this frame and raycasts only in that case. With
    /// two fingers down it returns false and _Obj stays null. A true result can still come with a
    /// null _Obj when the ray hits nothing.
    /// </summary>
    public static bool GetLButtonDown_Obj( out GameObject _Obj )
    {
        _Obj = null;

        if ( InputMgr.IsTwoFinger() ) {return false; }

        bool _bKeyIsDown = Input.GetMouseButtonDown(0);

        if (_bKeyIsDown) {
            GetMouseOn_Obj( out _Obj );
        }

        return _bKeyIsDown;
    }

    /// <summary>
    /// Casts a ray from Camera.main through the mouse position and gives the GameObject of the
    /// nearest collider hit, or null on a miss.
    /// </summary>
    public static void GetMouseOn_Obj( out GameObject _Obj )
    {
        _Obj = null;

        Ray RayForMouse = Camera.main.ScreenPointToRay( Input.mousePosition );        // 마우스 좌표에서 Z축으로 카메라까지 이어지는 광선 ( 시선 이라고 해두자. )
        RaycastHit HitInfo;                                                             // 광선에 맞은 놈들 정보

        if( Physics.Raycast( RayForMouse, out HitInfo ) )                                 // 시선이 충돌하는 놈이 있으면..
        {
            GameObject Obj = HitInfo.collider.gameObject;                               // 시선이 충돌한 놈을
            if( Obj )
            {
                _Obj = Obj;
            }
        }
    }

    /// <summary>
    /// Same raycast as GetMouseOn_Obj, but through a given screen position instead of the current
    /// mouse position.
    /// </summary>
    public static void GetPositionOn_Obj(Vector3 vPosition, out GameObject _Obj)
    {
        _Obj = null;

        Ray RayForMouse = Camera.main.ScreenPointToRay(vPosition);        // 마우스 좌표에서 Z축으로 카메라까지 이어지는 광선 ( 시선 이라고 해두자. )
        RaycastHit HitInfo;                                                             // 광선에 맞은 놈들 정보

        if (Physics.Raycast(RayForMouse, out HitInfo))                                 // 시선이 충돌하는 놈이 있으면..
        {
            GameObject Obj = HitInfo.collider.gameObject;                               // 시선이 충돌한 놈을
            if (Obj)
            {
                _Obj = Obj;
            }
        }
    }

    /// <summary>
    /// True when a ray through the given screen position first hits an object named with the block
    /// prefix; any object in front of a block makes it false.
    /// </summary>
    public static bool IsPositionOn_Block(Vector3 vPosition)
    {
        GameObject _Obj = null;
        Ray RayForMouse = Camera.main.ScreenPointToRay(vPosition);        // 마우스 좌표에서 Z축으로 카메라까지 이어지는 광선 ( 시선 이라고 해두자. )
        RaycastHit HitInfo;                                                             // 광선에 맞은 놈들 정보

        if (Physics.Raycast(RayForMouse, out HitInfo))                                 // 시선이 충돌하는 놈이 있으면..
        {
            GameObject Obj = HitInfo.collider.gameObject;                               // 시선이 충돌한 놈을
            if (Obj)
            {
                _Obj = Obj;

                if (IsCorrectObj_ByName(ref _Obj, ST<G5_Global>.inst().NameOfField_Block) == true)
                {
                    return true;
                }

                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the pointer is over nothing, or over an object outside the layer, block
    /// and board prefixes; Update then ignores the press. A layer hit also queues a
    /// Command_GuideOpen on the game library's command list while the chain-use guide is open. The
    /// command carries a one-element list holding that object.
    /// </summary>
    static bool CheckOtherObj()
    {
        bool bReturn = false;

        GameObject _Obj = null;
        GetMouseOn_Obj(out _Obj);

        if (_Obj == null) return true;

        if (IsCorrectObj_ByName(ref _Obj, ST<G5_Global>.inst().NameOfField_Layer) == true)
        {
            List<GameObject> selects = new List<GameObject>();
            selects.Add( _Obj );

            //여기서 계산해서 _Obj들을 한꺼번에 넘겨준다. 
            if (selects.Count > 0 && ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.CHAIN_USE))
            {
                G5_BlockMgr.m_GameLib.m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.CHAIN_USE, selects ));
            }
        }

        if ( IsCorrectObj_ByName( ref _Obj, ST< G5_Global >.inst().NameOfField_Layer ) == false &&
             IsCorrectObj_ByName( ref _Obj, ST< G5_Global >.inst().NameOfField_Block ) == false &&
             IsCorrectObj_ByName( ref _Obj, ST< G5_Global >.inst().NameOfField_Board ) == false )
        {
            bReturn = true;
        }

        return bReturn;
    }

    /// <summary>
    /// Per-frame input step. _SwapResult stays Swap_Unable and _isUseItem stays false unless a
    /// branch below sets them. The three branches exclude each other: a new press, a held button or
    /// moving touch, and the first idle frame after a gesture that picked a block.
    /// </summary>
    public static void Update( out SwapResult _SwapResult, out bool _isUseItem )
    {
        _SwapResult = SwapResult.Swap_Unable;
        _isUseItem = false;

        if ( m_Enable == false ) return;

        if ( InputMgr.IsTwoFinger() ) {return ; }

        // touchinput(true) is true for a Began or Stationary touch, so a resting finger enters
        // this branch again on each frame.
        if ( Input.GetMouseButtonDown(0) || touchinput(true))
        {
#region First Click
            // Starting m_vLastMousePos at the press point means a press with no drag measures a
            // zero distance on release.
            m_vLastMousePos = Input.mousePosition;
            m_PickedClick = true;

            if ( m_FirstTappedPosForBTS.SetPos( Input.mousePosition ) )
            {
                GameObject _firstObjForBTS = G5_BlockMgr.GetLayer( m_FirstTappedPosForBTS.Index );
            }

            // Presses off the field return here, so the existing pick and press time survive.
            if (CheckOtherObj() == true)
            {
                return;
            }

            // 게임 보드에서 선택 해제
            GameObject Obj = null;
            GetMouseOn_Obj(out Obj);
            if (IsCorrectObj_ByName(ref Obj, ST<G5_Global>.inst().NameOfField_Layer) == true && IsCorrectObj_ByName(ref Obj, ST<G5_Global>.inst().NameOfField_Board) == true && G5_GameUI.GetSelectedItem() == -1)
            {
                CancelClickedObj();
                return;
            }
            
            // 인벤토리로 사용한 아이템 검사
            if ( UseItemByInventory() == true ) // 사용할 아이템이 있는지 체크한다 ( true == 사용할 아이템을 사용했다 )
            {
                // An item use clears the block pick that UseItemByInventory just stored, but
                // m_ClickedIPos keeps the target index.
                _isUseItem = true;
                m_PickedBlockObject = null;

                return;
            }

            // With swapping off, the press ends here without recording a new pick or press time.
            if (m_EnableSwapping == false)
            {
                return;
            }

            // A second press on the picked object within 0.3 seconds of the previous recorded
            // press can fire a special block or the held item. The checks run left to right and
            // stop at the first false, so DoubleClickAction only runs for such a repeat press.
            if ( CheckDoubleClickTime() && CheckSameObjectClick() && DoubleClickAction() )
            {
                _isUseItem = true;
                m_PickedBlockObject = null;
                m_PickedBoardObject = null;
                return;
            }

            // 첫 클릭과 다른곳을 누르면
            GameObject _Obj = null;
            GetMouseOn_Obj(out _Obj);

            // A press on a block next to the picked one requests a swap with mode 0. It starts
            // from the new block's index and uses the direction CheckNearBlock set. The branch
            // does not return after CheckSwap, so the code below then cancels the old pick and
            // picks the tapped block unless it is in the ignore list.
            if ( m_PickedBlockObject != null && CheckNearBlock( m_PickedBlockObject, _Obj ) == true )
            {
                if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
                    return;

                POINT pos = _Obj.GetComponent<G5_Attribute_Block>().m_Index;
                G5_IPos _IPosNew = new G5_IPos();
                _IPosNew.SetIndex( pos.m_Width, pos.m_Height );
                // The converted position must lie on the board before any swap is tried.
                if ( G5_BlockMgr.IsCorrectPos( _IPosNew.Pos.x, _IPosNew.Pos.y ) == false )
                {
                    return;
                }
                // The ice test uses the index of the old pick, not the tapped block's.
                if ( G5_BlockMgr.m_GameLib.IsLayerIce( m_ClickedIPos.Index.m_Width, m_ClickedIPos.Index.m_Height ) == true )
                {
                    CancelClickedObj();

                    return;
                }
                _SwapResult = G5_BlockMgr.CheckSwap( (byte)_IPosNew.Index.m_Width, (byte)_IPosNew.Index.m_Height, m_eDirectionOfDragged, 0 );
            }

            // Blocks listed in G5_IgnoreBlockList cancel the pick and cannot be picked.
            if ( IsCorrectObj_ByName( ref _Obj, ST< G5_Global >.inst().NameOfField_Block ) == true )
            {
                POINT pos = _Obj.GetComponent< G5_Attribute_Block >().m_Index;
                if ( ST< G5_IgnoreBlockList >.inst().find( pos ) == true )
                {
                    CancelClickedObj();
                    return;
                }
            }
          
            // From here on, every press starts a fresh pick.
            CancelClickedObj();

            //////////////////////////////
            if (IsCorrectObj_ByName(ref _Obj, ST<G5_Global>.inst().NameOfField_Board) == true)
            {
                // Board names carry the cell as single characters after the prefix: one row
                // character, one separator, one column character. Example: with a prefix P, the
                // name P3_5 gives _StrY "3" and _StrX "5", so the pick is column 5, row 3. A parse
                // failure logs the message and returns with nothing picked.
                string _Name = _Obj.name;
                string _StrY = _Name.Substring(ST<G5_Global>.inst().NameOfField_Board.Length, 1);
                string _StrX = _Name.Substring(ST<G5_Global>.inst().NameOfField_Board.Length + 2, 1);

                int _IndexX = 0;
                int _IndexZ = 0;

                try
                {
                    _IndexX = int.Parse(_StrX);

                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                    return;
                }

                try
                {
                    _IndexZ = int.Parse(_StrY);

                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                    return;
                }


                // A name that parses but has no board at that index leaves nothing picked.
                GameObject _Board = G5_BlockMgr.GetBoard(_IndexX, _IndexZ);
                if (_Board == null)
                {
                    return;
                }

                m_PickedBlockObject = null;
                m_PickedBoardObject = _Board;
                m_ClickedIPos.SetIndex(_IndexX, _IndexZ);

                // Ice at the chosen cell undoes the board pick right away.
                if (G5_BlockMgr.m_GameLib.IsLayerIce(m_ClickedIPos.Index.m_Width, m_ClickedIPos.Index.m_Height) == true)
                {
                    CancelClickedObj();
                    return;
                }
            }
            else
            {
                // Any other hit is stored as the pick. Only a block-named hit gets the Mouse_On
                // animation and an index, so a layer hit stays picked with m_ClickedIPos as
                // CancelClickedObj left it.
                m_PickedBlockObject = _Obj;
                m_PickedBoardObject = null;
                if (IsCorrectObj_ByName(ref m_PickedBlockObject, ST<G5_Global>.inst().NameOfField_Block) == true)
                {
                    m_PickedBlockObject.GetComponent<G5_Attribute_Block>().SetAnimation("Mouse_On");
                    POINT pos = m_PickedBlockObject.GetComponent<G5_Attribute_Block>().m_Index;
                    m_ClickedIPos.SetIndex(pos.m_Width, pos.m_Height);
                }
            }
            // Press position and time are recorded only for presses that get this far. They drive
            // the drag direction, release handling and the next CheckDoubleClickTime.
            m_vClickedPos = Input.mousePosition;
            oldClickTime = Time.time;
#endregion
        }
        else if ( Input.GetMouseButton( 0 ) || touchinput(false) )           // 마우스 왼쪽 버튼이 눌렸어요?
        {
#region Dragged
            // Each held frame stores the latest pointer position for the release branch and arms
            // it again.
            m_vLastMousePos = Input.mousePosition;
            m_PickedClick = true;
            GameObject _Obj = null;
            GetMouseOn_Obj( out _Obj );

            // Dragging only counts while the pointer is over a block. Over anything else the frame
            // is skipped, but the pick stays.
            if ( IsCorrectObj_ByName( ref _Obj, ST< G5_Global >.inst().NameOfField_Block ) == false )
            {
                return;
            }

            if ( m_PickedBlockObject == null && m_PickedBoardObject == null )
            {
                return;
            }

            if (G5_BlockMgr.IsCorrectPos(m_ClickedIPos.Pos.x, m_ClickedIPos.Pos.y) == false)
            {
                return;
            }

            if (m_PickedBlockObject != null)
            {
                if (G5_BlockMgr.m_GameLib.IsLayerIce(m_ClickedIPos.Index.m_Width, m_ClickedIPos.Index.m_Height) == true)
                {
                    return;
                }

                if (IsCorrectObj_ByName(ref m_PickedBlockObject, ST<G5_Global>.inst().NameOfField_Block) == false)
                {
                    return;
                }

                // When the pointer has reached another block, the direction comes from the grid
                // offset to it. Over the picked block itself, it comes from the screen movement
                // since the press. Example: picked at index (2, 4) with the pointer over (3, 4)
                // gives offset (1, 0), so Right.
                if (m_PickedBlockObject != _Obj && _Obj != null)
                {
                    POINT pos = _Obj.GetComponent<G5_Attribute_Block>().m_Index;
                    m_eDirectionOfDragged = GetDirectionByPos(pos.m_Width - m_ClickedIPos.Index.m_Width, pos.m_Height - m_ClickedIPos.Index.m_Height);
                    if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
                    {
                        return;
                    }
                }
                else
                {
                    m_eDirectionOfDragged = GetDirectionByPos( m_vClickedPos, Input.mousePosition , 3.0f);
                    if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
                    {
                        return;
                    }
                }

                // The game library may rewrite the index and direction by ref; the check below
                // catches a None result.
                G5_BlockMgr.m_GameLib.ChangeValideClick( ref m_ClickedIPos.Index.m_Width, ref m_ClickedIPos.Index.m_Height, ref m_eDirectionOfDragged, m_vClickedPos );
            }
            else if (m_PickedBoardObject != null)
            {
                if (IsCorrectObj_ByName(ref m_PickedBoardObject, ST<G5_Global>.inst().NameOfField_Board) == false)
                {
                    return;
                }

                // Board picks have no block to compare with, so only screen movement sets the
                // direction.
                m_eDirectionOfDragged = GetDirectionByPos(m_vClickedPos, Input.mousePosition , 3.0f);
                if (m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None)
                {
                    return;
                }

                // IsClickBoardCorrect may adjust the board index by ref; a false result skips this
                // frame.
                if (G5_BlockMgr.m_GameLib.IsClickBoardCorrect(ref m_ClickedIPos.Index.m_Width, ref m_ClickedIPos.Index.m_Height, m_eDirectionOfDragged, m_vClickedPos) == false)
                {
                    return;
                }

                if (G5_BlockMgr.m_GameLib.IsLayerIce(m_ClickedIPos.Index.m_Width, m_ClickedIPos.Index.m_Height) == true)
                {
                    CancelClickedObj();
                    return;
                }

                G5_BlockMgr.m_GameLib.ChangeValideClick(ref m_ClickedIPos.Index.m_Width, ref m_ClickedIPos.Index.m_Height, ref m_eDirectionOfDragged, m_vClickedPos);
            }
            
            if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
            {
                return;
            }

            

            // Mode 1 marks a drag swap. This branch runs on every held frame that passes these
            // checks, so later frames of the same drag can call CheckSwap again.
            _SwapResult = G5_BlockMgr.CheckSwap( (byte)m_ClickedIPos.Index.m_Width, (byte)m_ClickedIPos.Index.m_Height, m_eDirectionOfDragged, 1 );
#endregion
        }
        else if ( m_PickedBlockObject != null && m_PickedClick == true )
        {
            // If the press position or the last held position has an x below 135 screen pixels,
            // the gesture ends with no swap.
            if (m_vClickedPos.x < 135 || m_vLastMousePos.x < 135)
            {
                m_PickedClick = false;
                return;
            }

            // Less than one pixel of total movement on both axes counts as a plain tap and never
            // swaps.
            Vector3 vDist = m_vClickedPos - m_vLastMousePos;
            if (Mathf.Abs(vDist.x) < 1 && Mathf.Abs(vDist.y) < 1)
            {
                m_PickedClick = false;
                return;
            }

            if( G5_BlockMgr.IsCorrectPos( m_ClickedIPos.Pos.x, m_ClickedIPos.Pos.y ) == false )
            {
                m_PickedClick = false;
                return;
            }

            // Cleared before the remaining checks, so any later return still ends the gesture.
            m_PickedClick = false;

            // The release position sets the direction. With too little movement, the game library
            // picks a valid direction for the cell instead.
            m_eDirectionOfDragged = GetDirectionByPos( m_vClickedPos, Input.mousePosition , 2.0f);
            if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
            {
                m_eDirectionOfDragged = G5_BlockMgr.m_GameLib.GetValideDirection( m_ClickedIPos.Index.m_Width, m_ClickedIPos.Index.m_Height );
            }
            if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
            {
                return;
            }

            if ( G5_BlockMgr.m_GameLib.IsLayerIce( m_ClickedIPos.Index.m_Width, m_ClickedIPos.Index.m_Height ) == true )
            {
                return;
            }

            G5_BlockMgr.m_GameLib.ChangeValideClick( ref m_ClickedIPos.Index.m_Width, ref m_ClickedIPos.Index.m_Height, ref m_eDirectionOfDragged, m_vClickedPos );

            if ( m_eDirectionOfDragged == enum_G5_Move_Direction.eG5_Move_Direction_None )
            {
                return;
            }

            // The press screen point must still hit a block-named object now.
            if (IsPositionOn_Block(m_vClickedPos) == false)
            {
                return;
            }

            // Mode 2 marks a swap issued on release.
            _SwapResult = G5_BlockMgr.CheckSwap((byte)m_ClickedIPos.Index.m_Width, (byte)m_ClickedIPos.Index.m_Height, m_eDirectionOfDragged, 2 );
        }
    }

    /// <summary>
    /// Scans touches in order and returns at the first match. Began and Stationary always match,
    /// Moved matches only when bClick is false, and Ended or Canceled never match. Example: with
    /// touches in phases Moved then Began and bClick true, the Moved touch is skipped and the Began
    /// touch returns true.
    /// </summary>
    public static bool touchinput( bool bClick )
    {
        Touch t;
        for( int i = 0; i < Input.touchCount; i++ )
        {
            t = Input.GetTouch( i );

            switch( t.phase )
            {
                case TouchPhase.Moved:
                    if( !bClick )
                        return true;
                    break;
                case TouchPhase.Began:
                    return true;
                case TouchPhase.Ended:
                    break;
                case TouchPhase.Canceled:
                    break;
                case TouchPhase.Stationary:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads and clears the double-click flag, so only the first caller after a double-click sees
    /// true.
    /// </summary>
    public static bool IsDoubleClikEvent()
    {
        if ( m_IsDoubleClick )
        {
            m_IsDoubleClick = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses up the double-click flag. If the pointer is over a layer, block or board object, it
    /// picks that object and sets m_ClickedIPos from its world position. The flag is spent even
    /// when this returns false.
    /// </summary>
    public static bool DoubleClikCheck()
    {
        if ( IsDoubleClikEvent() )
        {
            if (CheckOtherObj() == true)
            {
                return false;
            }

            GameObject _Obj = null;
            if (GetRightClickedObj_ByName(out _Obj, ST<G5_Global>.inst().NameOfField_Layer) == true ||
                GetRightClickedObj_ByName(out _Obj, ST<G5_Global>.inst().NameOfField_Block) == true ||
                GetRightClickedObj_ByName(out _Obj, ST<G5_Global>.inst().NameOfField_Board) == true )
            {
                m_PickedBlockObject = _Obj;

                G5_IPos _IPos = new G5_IPos();
                _IPos.SetPos( m_PickedBlockObject.transform.position );
                m_ClickedIPos.SetIndex( _IPos.Index );
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Raycasts at the current mouse position without checking any button state. True when the
    /// hit's name starts with _TargetName.
    /// </summary>
    public static bool GetRightClickedObj_ByName(out GameObject _Obj, string _TargetName)
    {
        GetMouseOn_Obj(out _Obj);                                                       // 클릭한 대상의 정보를 꺼냄
        return IsCorrectObj_ByName(ref _Obj, _TargetName);                                  // 클릭한 대상이 원하는 대상들이에요.
    }

    /// <summary>
    /// Prefix test on the object's name: a null object or a name shorter than the target gives
    /// false. Example: target Abc matches Abc_1 but not Ab. The ref parameter is never reassigned.
    /// </summary>
    public static bool IsCorrectObj_ByName(ref GameObject _Obj, string _TargetName)
    {
        if( _Obj == null ) return false;                                                // 클릭한 대상이 없어요?
        if( _Obj.name.Length < _TargetName.Length ) return false;                           // 입력한 문자열의 길이보다, 대상의 문자열 길이가 작다.. !?!? 그럴 수가
        if( _Obj.name.Substring( 0, _TargetName.Length ).Equals( _TargetName ) == false ) return false;   // 대상이 다른 놈들이에요.. Returns false if the substring is not at the beginning of this instance.
        return true;
    }
    
    /// <summary>
    /// Gives the pick only when it is a block; a layer or board object stored by the item or
    /// double-click paths gives null.
    /// </summary>
    public static GameObject GetPickedBlock()
    {
        if ( m_PickedBlockObject != null && IsCorrectObj_ByName(ref m_PickedBlockObject, ST<G5_Global>.inst().NameOfField_Block) == true )
        {
            return m_PickedBlockObject;
        }

        return null;
    }

    /// <summary>
    /// Example: a press recorded at 2.0 seconds and a new press at 2.25 are 0.25 apart, under 0.3,
    /// so the result is true.
    /// </summary>
    public static bool CheckDoubleClickTime()
    {
        if (Time.time - oldClickTime < doubleClickTime)
            return true;

        return false; 
    }

    /// <summary>
    /// True when the object pressed this frame, tried as layer, block and then board, is the picked
    /// block. Each try raycasts again and needs the left button to have gone down this frame.
    /// </summary>
    static bool CheckSameObjectClick()
    {
        if ( m_PickedBlockObject == null ) return false;

        GameObject _Obj = null;

        if ( GetClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Layer ) == true ||
             GetClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Block ) == true ||
             GetClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Board ) == true )
        {
            if ( m_PickedBlockObject == _Obj )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tests whether two block-named objects are grid neighbours by their G5_Attribute_Block
    /// indices, and records the direction in m_eDirectionOfDragged; any failure resets it to None.
    /// Example: with A at (3, 4), B at (3, 3) matches A.y - 1 == B.y, so Down, and B at (4, 4)
    /// matches A.x + 1 == B.x, so Left. Diagonal or distant pairs give None.
    /// </summary>
    static bool CheckNearBlock( GameObject _ObjA, GameObject _ObjB )
    {
        if ( _ObjA == null || _ObjB == null )
        { 
            m_eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_None;
            return false;
        }
        if ( IsCorrectObj_ByName( ref _ObjA, ST< G5_Global >.inst().NameOfField_Block ) == true && IsCorrectObj_ByName( ref _ObjB, ST< G5_Global >.inst().NameOfField_Block ) == true )
        {
            G5_Attribute_Block scr1 = _ObjA.GetComponent< G5_Attribute_Block >();
            G5_Attribute_Block scr2 = _ObjB.GetComponent< G5_Attribute_Block >();

            if ( scr1.m_Index_y - 1 == scr2.m_Index_y && scr1.m_Index_x == scr2.m_Index_x )
            {
                m_eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Down;
                return true;
            }
            else if ( scr1.m_Index_y + 1 == scr2.m_Index_y && scr1.m_Index_x == scr2.m_Index_x)
            {
                m_eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Up;
                return true;
            }
            else if ( scr1.m_Index_y == scr2.m_Index_y && scr1.m_Index_x + 1 == scr2.m_Index_x )
            {
                m_eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Left;
                return true;
            }
            else if ( scr1.m_Index_y == scr2.m_Index_y && scr1.m_Index_x - 1 == scr2.m_Index_x )
            {
                m_eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_Right;
                return true;
            }
        }

        m_eDirectionOfDragged = enum_G5_Move_Direction.eG5_Move_Direction_None;
        return false;
    }

    /// <summary>
    /// Runs only while an inventory item is selected, meaning the selection index is not -1. It
    /// picks the layer, block or board object under the pointer and sets m_ClickedIPos from its
    /// world position. The item itself is not applied here.
    /// </summary>
    public static bool UseItemByInventory()
    {
        #region ================== 인벤에서 사용할 아이템이 있는 경우 ==================
        if ( G5_GameUI.GetSelectedItem() == -1 )
        {
            return false;
        }

        GameObject _Obj = null;

        if ( GetRightClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Layer ) ||
             GetRightClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Block ) ||
             GetRightClickedObj_ByName( out _Obj, ST< G5_Global >.inst().NameOfField_Board ) )
        {
            m_PickedBlockObject = _Obj;

            G5_IPos _IPos = new G5_IPos();
            _IPos.SetPos( m_PickedBlockObject.transform.position );
            m_ClickedIPos.SetIndex( _IPos.Index );

            return true;
        }
        #endregion

        return false;
    }

    /// <summary>
    /// First tries a block whose m_Sort, as an int, lies from 7 to 18, and picks it. Otherwise, if
    /// the UI holds an item, it picks any field object under the pointer and calls
    /// G5_GameUI.UseInstanceItem. Without an item it turns on the warning effect, spawns the
    /// no-item sound object and returns false. With an item held but nothing matched, it returns
    /// false with no warning.
    /// </summary>
    public static bool DoubleClickAction()
    {
        GameObject _Obj = null;
        G5_Attribute_Block _Block;
        enum_G5_Block type = enum_G5_Block.eG5_Block_None;
        #region ================== 블록을 더블 클릭해서 사용하는 경우 ==================

        if ( GetRightClickedObj_ByName(out _Obj, ST< G5_Global >.inst().NameOfField_Block ) == true )
        {
            _Block = _Obj.GetComponent< G5_Attribute_Block >();
            type = _Block.m_Sort;
            if ( (int)type > 6 && (int)type < 19 )      //특수 블록인 경우
            {
                m_PickedBlockObject = _Obj;

                G5_IPos _IPos = new G5_IPos();
                _IPos.SetPos( m_PickedBlockObject.transform.position );
                m_ClickedIPos.SetIndex( _IPos.Index );

                return true;
            }
        }
        #endregion

        #region ================== 선택한 아이템 사용하기 ==================
        if ( G5_GameUI.HasItem() == true)
        {
            if (GetRightClickedObj_ByName(out _Obj, ST<G5_Global>.inst().NameOfField_Layer) == true ||
                GetRightClickedObj_ByName(out _Obj, ST<G5_Global>.inst().NameOfField_Block) == true ||
                GetRightClickedObj_ByName(out _Obj, ST<G5_Global>.inst().NameOfField_Board) == true )
            {
                m_PickedBlockObject = _Obj;

                G5_IPos _IPos = new G5_IPos();
                _IPos.SetPos(m_PickedBlockObject.transform.position);
                G5_GameUI.UseInstanceItem();

                m_ClickedIPos.SetIndex(_IPos.Index);

                return true;
            }
        }
        else
        {
            G5_WarningMgr.On();
            // The object name ends in 1 or 0 depending on G5_GameUI.m_RareGoldenBell.
            GameObject _current = G5_OneLobby.inst.CreateObj( "ui_data/prefab/g5_sound_noItem", "G5_play_ui_bt_minimap_item" + ( G5_GameUI.m_RareGoldenBell ? 1 : 0 ) );
            if ( _current == null )
            {
                DebugMessageMgr.Log( "ERROR :: G5_play_ui_bt_minimap_item " );
            }
        }
        #endregion
        return false;
    }
}
