/*
 * Plays an item's explosion effect outward from its cell, one distance ring per step. Init takes a
 * copy of the board, and later cell checks read that copy. push works out the affected cells from
 * the item data, groups them into rings by distance from the item cell and queues the rings with
 * the block type. Update, run each frame, dequeues the next ring of every stored item and spawns
 * the block's delete effect on each of its cells. Init must run before push and Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs an item's block type with its queue of distance rings. Each queued element is a
/// List&lt;POINT&gt;.
/// </summary>
public struct G5_ItemEffectData
{
    public enum_G5_Block    m_eBlock;
    public Queue            m_itemExplosionQ;

    public G5_ItemEffectData(enum_G5_Block _eBlock, Queue _Q)
    {
        m_eBlock		= _eBlock;
        m_itemExplosionQ = _Q;
    }

    /// <summary>
    /// Queue is a reference type, so clearing it through a copy of this struct empties the queue
    /// the stored copy shares. The m_eBlock reset affects only the copy it is called on.
    /// </summary>
    public void Clear()
    {
        m_eBlock			= enum_G5_Block.eG5_Block_None;
        m_itemExplosionQ.Clear();
    }
};


public class G5_ItemOrderEffecter
{
    /// <summary>
    /// Private snapshot of the board, filled by Init and read by CheckUsefulness.
    /// </summary>
    private G5_Board [,]                m_Board;
    private List<G5_ItemEffectData>     m_itemList;

    /// <summary>
    /// Update fires one ring step when m_gapFrame is a multiple of this value, so with 1 every
    /// frame fires. It is a modulo divisor and must stay nonzero.
    /// </summary>
    private int m_EffectGap     = 1;
    /// <summary>
    /// Frames counted since the last push. push resets it to 0 so the first ring of a new item
    /// appears on the next Update.
    /// </summary>
    private int m_gapFrame;

    public G5_ItemOrderEffecter()
    {

    }

    /// <summary>
    /// Copies each cell's install, board, layer, block and explosion flags into new G5_Board
    /// objects, so later pushes test the state as it was at Init time. It also creates the empty
    /// item list Update requires. _Board must span at least m_TotalCountHeight by
    /// m_TotalCountWidth.
    /// </summary>
    public void Init(G5_Board [,] _Board)
    {
        m_Board = new G5_Board[G5_Global.m_TotalCountHeight, G5_Global.m_TotalCountWidth];
        m_itemList = new List<G5_ItemEffectData>();

        for (int i = 0; i < G5_Global.m_TotalCountHeight; i++)
        {
            for(int j =0 ; j < G5_Global.m_TotalCountWidth ; j++)
            {
                m_Board[i,j]    = new G5_Board();
            }
        }

        for (int i=0;i< G5_Global.m_TotalCountHeight; i++)
        {
            for(int j=0 ; j< G5_Global.m_TotalCountWidth; j++)
            {
                m_Board[i,j].Set(
                    _Board[i,j].m_eInstall,
                    _Board[i,j].m_eBoard,
                    _Board[i,j].m_eLayer,
                    _Board[i,j].m_eBlock,
                    _Board[i,j].m_bExplosion,
                    _Board[i,j].m_bIceExplosion,
                    _Board[i,j].m_bEmpty);

            }
        }
    }

    public void push(POINT _index , enum_G5_Block _SortOfBlock) // sortOfBlock 그 아이템의 sortOfItem임
    {
     
        // Only block values 7 through 18 are accepted as items; other values return without
        // effect.
        if ((int)_SortOfBlock <= 6 || (int)_SortOfBlock >= 19)
            return;

        m_gapFrame = 0;
        List<POINT> _AllItemEffectQ = new List<POINT>();



        // Collects the item's affected cells into _AllItemEffectQ, with duplicates removed.
        Add_AlliEffectList(_index , _SortOfBlock, _AllItemEffectQ);



        Queue _orderQ = new Queue();
        int emptyCheck = 0;

        // Groups cells by Chebyshev distance from _index: ring d holds the points where max(|dx|,
        // |dy|) equals d. For example, with origin (5,5), ring 0 is the origin and (7,4) falls in
        // ring 2. The loop ends at the first distance with no cell, so cells beyond such a gap are
        // not queued.
        while (true)
        {
            List<POINT> temp_Spell = new List<POINT>();
            foreach (POINT i in _AllItemEffectQ )
            {
                // The first test covers the top and bottom edges of the square of radius
                // emptyCheck, and the second covers its left and right edges. The tests overlap at
                // the corners, and else-if keeps a corner point from being added twice.
                if( Mathf.Abs(i.m_Width - _index.m_Width) <= emptyCheck && Mathf.Abs(i.m_Height - _index.m_Height) == emptyCheck )
                {
                    POINT temp = new POINT(i);
                    temp_Spell.Add(temp);
                }
                else if( Mathf.Abs(i.m_Width - _index.m_Width) == emptyCheck && Mathf.Abs(i.m_Height - _index.m_Height) <= emptyCheck )
                {
                    POINT temp = new POINT(i);
                    temp_Spell.Add(temp);
                }
            }
            if (temp_Spell.Count == 0)
            {
                //end
                break;
            }
            _orderQ.Enqueue(temp_Spell);
            emptyCheck++;
        }


        // Entries are added and never removed; once a queue is empty, Update only clears it again.
        G5_ItemEffectData _data = new G5_ItemEffectData(_SortOfBlock, _orderQ);

        m_itemList.Add(_data);
    }

    /// <summary>
    /// Called per frame. On each firing frame every item dequeues one ring and spawns its delete
    /// effect at each cell, so several items expand in parallel.
    /// </summary>
    public void Update()
    {
        if (m_itemList == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!!  m_itemList == null !!");
            return;
        }
        if (m_itemList.Count == 0)
        {

            return;
        }        
        if(m_gapFrame% m_EffectGap == 0)
        {
        
            for (int i = 0; i < m_itemList.Count; i++)
            {
                // m_itemList[i] returns a copy of the struct, but the copy holds the same Queue
                // object, so Dequeue advances the stored entry.
                if (m_itemList[i].m_itemExplosionQ.Count != 0)
                {
                    List<POINT> _itemtemp  = new List<POINT>();
                    _itemtemp = (List<POINT>)m_itemList[i].m_itemExplosionQ.Dequeue();

                    foreach(POINT _In in _itemtemp)
                    {
                        // The effect prefab is chosen by the item's block type with variant 0 and
                        // is the same for every cell of the ring.
                        string sDelPerfab = ST<G5_BlockNameRule>.inst().getBlockID_DelEffect(m_itemList[i].m_eBlock, 0);
                        ST<InstantPrefabMgr>.inst().push_ByIndex(sDelPerfab, _In);
                    }                    
                }
                else
                {
                    m_itemList[i].m_itemExplosionQ.Clear();
                }
            }
        }
        ++m_gapFrame;
    }

    /// <summary>
    /// Builds two rectangles centred on _index from the item data and adds their usable cells to
    /// the list. The first spans TargetBlockCount_Height rows by TargetBlockLine_Height columns,
    /// and the second spans TargetBlockCount_Width columns by TargetBlockLine_Width rows, giving a
    /// cross when both line sizes are 1.
    /// </summary>
    private void Add_AlliEffectList(POINT _index, enum_G5_Block _SortOfBlock, List<POINT> _allEffectList)
    {
        // Repeats the 7..18 range check from push and reports a client error for values outside
        // it.
        if (6 >= (int)_SortOfBlock)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!! G5_Log_is not item");
            return;
        }
        if ((int)_SortOfBlock >= 19)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!! G5_Log_is not item");
            return;
        }

        POINT _tempTarget = new POINT();
        POINT _tempTargetLine = new POINT();

        _tempTarget.m_Height = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockCount_Height;
        _tempTarget.m_Width = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockCount_Width;


        _tempTargetLine.m_Height = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockLine_Height;
        _tempTargetLine.m_Width = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockLine_Width;

        int _BeginWidth = 0;
        int _BeginHeight = 0;
        // Each start is the centre minus half the size, using integer division. For example, at
        // row 4 a count height of 5 covers rows 2..6, while an even count of 4 covers rows 2..5,
        // one more row after the centre than before it.
        _BeginHeight = _index.m_Height - _tempTarget.m_Height / 2;
        _BeginWidth = _index.m_Width - _tempTarget.m_Width / 2;


        int _BeginWidth2 = 0;
        int _BeginHeight2 = 0;
        _BeginWidth2 = _index.m_Width - _tempTargetLine.m_Height / 2;
        _BeginHeight2 = _index.m_Height - _tempTargetLine.m_Width / 2;

        //check
        bool same = false;
        for (int H = _BeginHeight ; H < _BeginHeight + _tempTarget.m_Height ; H++)
        {
            for (int W = _BeginWidth2 ; W < _BeginWidth2+ _tempTargetLine.m_Height ; W++)
            {
                // The point is built as column W, row H, while CheckUsefulness takes the row
                // first.
                if (CheckUsefulness(H,W))
                {
                    same = false;
                    POINT _temp = new POINT(W , H);
                    // A linear scan for an existing point keeps each cell once, because the two
                    // rectangles overlap at the centre.
                    foreach (POINT _d in _allEffectList)
                    {
                        if (_d.m_Width == _temp.m_Width && _d.m_Height == _temp.m_Height)
                        {
                            same = true;
                        }
                    }
                    if (same == false)
                    {
                        _allEffectList.Add(_temp);
                    }
                }
                
            }
        }

        for (int W = _BeginWidth; W < _BeginWidth + _tempTarget.m_Width; W++)
        {
            for (int H = _BeginHeight2; H < _BeginHeight2 + _tempTargetLine.m_Width; H++)
            {
                if(CheckUsefulness(H , W))
                {
                    same = false;
                    POINT _temp = new POINT(W, H);
                    foreach (POINT _d in _allEffectList)
                    {
                        if (_d.m_Width == _temp.m_Width && _d.m_Height == _temp.m_Height)
                        {
                            same = true;
                        }
                    }
                    if (same == false)
                    {
                        _allEffectList.Add(_temp);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Rejects cells outside the grid and cells whose snapshot has neither a block nor a board, so
    /// holes in the layout get no effect and end the ring loop in push if a whole ring falls on
    /// them.
    /// </summary>
    private bool CheckUsefulness(int Height , int Width)
    {
        if (Height <= -1)
            return false;
        if (Width <= -1)
            return false;
        if (Height >= G5_Global.m_TotalCountHeight)
            return false;
        if (Width >= G5_Global.m_TotalCountWidth)
            return false;
        if (m_Board[Height,Width].m_eBlock == enum_G5_Block.eG5_Block_None && m_Board[Height, Width].m_eBoard == enum_G5_Board.eG5_Board_None)
            return false;

        return true;

    }

}
