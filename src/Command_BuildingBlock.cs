/*
 * Builds the board at stage start by flying blocks out from the center cell, one per frame. The
 * first run records every non-empty cell of the library board and empties the field. After the
 * start delay, each update spawns the next recorded block at the center and sends it to its cell.
 * Once all blocks are spawned, the base update finishes the moves and reports completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class Command_BuildingBlock : Command_BlocksMoving
{
    G5_IPos CenterIndex = new G5_IPos();
    float m_fDelay = 0.0f;
    float m_Time = 0.0f;
    int index = 0;

    /// <summary>
    /// _Width holds the column and _Height holds the row of the cell; they are not a size.
    /// </summary>
    struct BlockAttribute
    {
        public enum_G5_Block _Sort;
        public byte _Width;
        public byte _Height;

        public BlockAttribute(enum_G5_Block _sort, byte _width, byte _height)
        {
            _Sort = _sort;
            _Width = _width;
            _Height = _height;
        }
    }
    List<BlockAttribute> m_BlockList = new List<BlockAttribute>();

    float m_SoundGap = 0.05f;
    float m_SoundTime = 0.0f;

    public Command_BuildingBlock(ref CommandList _CommandList, float _delay)
        : base(ref _CommandList)
    {
        m_fDelay = _delay;
        m_Time = 0.0f;
    }

    ~Command_BuildingBlock()
    {
        CenterIndex = null;
        if ((m_BlockList != null))
        {
            m_BlockList.Clear();
            m_BlockList = null;
        }
    }

    protected override void FirstExecute()
    {
        m_IsFirst = false;

        // The byte loop counters limit this scan to boards under 256 cells per side.
        int _posX = G5_Global.m_TotalCountWidth;
        int _posY = G5_Global.m_TotalCountHeight;

        for (byte i = 0; i < _posY; i++)
        {
            for (byte j = 0; j < _posX; j++)
            {
                enum_G5_Block _check = G5_BlockMgr.m_GameLib.m_Board[i, j].m_eBlock;
                if (_check != enum_G5_Block.eG5_Block_None)
                {
                    m_BlockList.Add(new BlockAttribute(_check, j, i));
                }
            }
        }

        // This frame's time already counts toward m_fDelay.
        m_Time += Time.deltaTime;
        CenterIndex.SetIndex(ST<G5_Global>.inst().GetCenterIndex());

        m_IsComplete = false;
        // Field blocks are removed here and replaced by spare blocks in DoExecute. The base
        // FirstExecute is not called, so nothing is taken from the field.
        G5_BlockMgr.popBlockfromField_All();
        // 블록 제거해주고
    }
    protected override void DoExecute()
    {
        m_Time += Time.deltaTime;

        // Nothing spawns or moves until the accumulated time reaches the delay.
        if (m_Time < m_fDelay) { return; }

        m_SoundTime += Time.deltaTime;
        if(index < m_BlockList.Count)
        {
            BlockAttribute _block = m_BlockList[index];
            G5_IPos _Index = new G5_IPos((int)_block._Width, (int)_block._Height);
            G5_Block_HD _pBHD = new G5_Block_HD(CenterIndex, _Index, _Index.Index, _block._Sort, false);
            _pBHD.m_pBlock = G5_BlockMgr.getSpare(_block._Sort);
            G5_Attribute_Block G5AB =  _pBHD.m_pBlock.GetComponent<G5_Attribute_Block>();
            G5AB.Initialize();
            G5AB.SetIndex(_Index.Index);
            G5AB.SetPos_ByIndex(CenterIndex.Index.m_Width, CenterIndex.Index.m_Height);

            bool isComplete = false;
            // Every block starts at the center and travels to its own cell at a fixed speed of 6,
            // whatever m_MovingSpeed holds.
            G5AB.AddNext_ByIndex(CenterIndex.Index, _Index.Index, 6.0f, isComplete);
            G5_BlockMgr.pushBlockToField(ref _pBHD.m_pBlock);
            m_pBlocks_HD.Add(_pBHD);
            // Limits the shuffle sound to one every 0.05 seconds instead of one per spawned block.
            if (m_SoundTime > m_SoundGap)
            {
                m_SoundTime = 0.0f;
                if(GlobalMyInfo.mSoundOn)
                    ST<InstantPrefabMgr>.inst().push("sound/g5_sound_shuffle");
            }            
            index++;     
            
        }

        // With 5 recorded blocks, the first four frames after the delay only step the spawned
        // blocks. On the fifth frame, the last spawn and the base update with its completion check
        // happen together.
        if (index >= m_BlockList.Count)
        {
            base.DoExecute();           
        }
        else
        {
            DoMove();
        }
    }
}
