/*
 * Provides the shared machinery for commands that move blocks, along with the follow-up that
 * decides what runs next. A moving command's constructor stops hints and records the remaining
 * goal count. Derived constructors then fill m_pBlocks_HD and put those cells on the ignore list.
 * execute calls FirstExecute once to attach field blocks to their moves, then DoExecute on later
 * calls to step them until all arrive, at which point the cells are released and hints resume.
 * Shared helpers break the listed blocks, bomb item areas, play sounds, charge the bell gauge and
 * place new items, and InspectSerialExplosion pushes the next command onto m_pCommandList.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result of InspectTooManyEffect: whether a big-blast effect is due and, when a special item
/// caused it, that item's sort and cell.
/// </summary>
public class TooManyEffect
{
    public bool IsTrue;
    public enum_G5_Block eSort;
    public POINT Index;

    public TooManyEffect()
    {
        IsTrue = false;
        eSort = enum_G5_Block.eG5_Block_None;
        Index = new POINT();
    }
    ~TooManyEffect()
    {
        Index = null;
    }
}

public class Command_BlocksMoving : ICommand
{
    /// <summary>
    /// Blocks this command moves. Derived constructors fill it, and the ignore list, the moves and
    /// the completion check all walk it.
    /// </summary>
    protected List<G5_Block_HD> m_pBlocks_HD;
    /// <summary>
    /// Items to create after this step, with their cells. When set, it also turns off the break
    /// sounds.
    /// </summary>
    protected List<G5_Block_HD> m_pMadeItemBHD;
    protected CommandList m_pCommandList;
    /// <summary>
    /// Goal count at construction, compared later to decide whether Multi mode reports the board.
    /// </summary>
    protected uint m_PrevRemainCount;

    protected float m_MovingSpeed = 1.0f;

    protected bool m_IsFirst = true;

    public Command_BlocksMoving()
    {
        m_pBlocks_HD = new List<G5_Block_HD>();

        // 블록 교환중에는 힌트를 비활성화 시킨다.
        G5_HintMgr.stop();
        // Read before the derived constructor body runs, so the count reflects the board before
        // this step.
        m_PrevRemainCount = G5_BlockMgr.get_RemainCountUntilGoal();
    }
    public Command_BlocksMoving(ref CommandList _CommandList)
        : this()
    {
        m_pCommandList = _CommandList;
    }

    /// <summary>
    /// Runs in two passes. The first finds each block at its start cell and gives it a move to its
    /// end cell; the second sets each found block's index to its end cell. Indexes change only
    /// after the lookup pass, so no lookup in this call sees an index set by this call.
    /// </summary>
    protected virtual void FirstExecute()
    {
        // 획득
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            GameObject pBlock = G5_BlockMgr.GetBlock(Bhd.m_Start.Index, true);

            // Entries with no block at their start cell get no move and keep their existing
            // m_pBlock.
            if (pBlock)
            {
                G5_Attribute_Block G5AB = pBlock.GetComponent<G5_Attribute_Block>();
                G5AB.AddNext_ByIndex(Bhd.m_Start.Index, Bhd.m_End.Index, m_MovingSpeed, Bhd.m_ImmediatelyAction);
                Bhd.m_pBlock = pBlock;
            }
        }
        // 해제
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            if (Bhd.m_pBlock)
            {
                G5_Attribute_Block G5AB = Bhd.m_pBlock.GetComponent<G5_Attribute_Block>();
                G5AB.SetIndex(Bhd.m_End.Index);
            }
        }
        m_IsFirst = false;
    }
    protected void DoMove()
    {
        // 업데이트
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            if (Bhd.m_pBlock)
            {
                G5_Attribute_Block G5AB = Bhd.m_pBlock.GetComponent<G5_Attribute_Block>();
                if (G5AB)
                {
                    G5AB.UpdateMove();
                }
            }
        }
    }
    /// <summary>
    /// m_IsComplete turns true only when every listed block has arrived. At that point the cells
    /// leave the ignore list and hints restart.
    /// </summary>
    protected virtual void DoExecute()
    {
        DoMove();

        m_IsComplete = InspectFinishMoving();

        if (m_IsComplete)
        {
            Pop_IgnoreList(); G5_HintMgr.play();
        }
    }

    protected void Push_IgnoreList()
    {
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            ST<G5_IgnoreBlockList>.inst().push(Bhd.m_Index);
        }
    }
    protected void Pop_IgnoreList()
    {
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            ST<G5_IgnoreBlockList>.inst().pop(Bhd.m_Index);
        }
    }
    /// <summary>
    /// A missing block is reported to the server, but the call still goes ahead with the null
    /// reference.
    /// </summary>
    protected void AddDestination_ByIndex(ref G5_Block_HD _pBHD)
    {
        if (_pBHD.m_pBlock == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_Error!! AddDestination_ByIndex");
        }
        G5_BlockMgr.AddDestination_ByIndex(ref _pBHD.m_pBlock,
            _pBHD.m_Start,
            _pBHD.m_End,
            m_MovingSpeed, _pBHD.m_ImmediatelyAction);
    }
    protected void AddDestination_ByPosition(ref G5_Block_HD _pBHD)
    {
        G5_BlockMgr.AddDestination_ByPosition(ref _pBHD.m_pBlock,
            _pBHD.m_Start.Pos,
            _pBHD.m_End.Pos,
            m_MovingSpeed, _pBHD.m_ImmediatelyAction);
    }

    /// <summary>
    /// Missing blocks, blocks without G5_Attribute_Block, and immediate-action blocks count as
    /// finished. The scan stops at the first block still moving, so an empty list counts as
    /// finished.
    /// </summary>
    protected virtual bool InspectFinishMoving()
    {
        bool IsTrue = true;
        List<G5_Block_HD>.Enumerator ihBhd = m_pBlocks_HD.GetEnumerator();
        while (ihBhd.MoveNext())
        {
            GameObject Block = ihBhd.Current.m_pBlock;
            if (Block == null)
            {

            }
            else
            {
                G5_Attribute_Block Attribute = Block.GetComponent<G5_Attribute_Block>();
                if (ihBhd.Current.m_ImmediatelyAction)
                {  // 즉시처리하는것은 이동하지않으므로 체크안함
                    continue;
                }
                else if (Attribute == null)
                {

                }
                else
                {
                    if (!Attribute.IsFinishMoving())
                    {
                        IsTrue = false;
                        break;
                    }
                }
            }
        }
        return IsTrue;
    }

    private void SendREQ_GAME_INFO()
    {
        // 8 rows by 10 columns, indexed [row, column] while GetBoard takes (column, row). A cell
        // is 1 only when a board exists there and is neither eG5_Board_1 nor eG5_Board_None.
        byte[,] Board = new byte[8, 10];

        for (int h = 0; h < 8; ++h)
        {
            for (int w = 0; w < 10; ++w)
            {
                G5_Board GB = G5_BlockMgr.m_GameLib.GetBoard(w, h);
                byte value = 1;
                if (GB == null) { value = 0; }
                else if (GB.m_eBoard == enum_G5_Board.eG5_Board_1 || GB.m_eBoard == enum_G5_Board.eG5_Board_None) { value = 0; }
                Board[h, w] = value;
            }
        }
        ST<G5_NetMgr>.inst().SendREQ_GAME_INFO(ref Board,
            G5_OneLobby.inst.m_GameMain.m_MaxComboCount,
            G5_OneLobby.inst.m_GameMain.m_UsedHintCount,
            G5_OneLobby.inst.m_GameMain.m_UsedMixCount);
    }

    /// <summary>
    /// Decides what follows a finished step, and m_pCommandList must be set. In Multi mode, a
    /// change in the goal count since construction sends the board to the server, and a zero count
    /// runs the keep-alive check. In any mode, a zero count ends here. Otherwise, an explosion
    /// chain pushes an explosion and then a drag-down-and-regen. Failing that, a false IsNoMove
    /// pushes the no-moving command. Failing that, a changed block pushes Command_ChangeBlock and
    /// swapping is re-enabled.
    /// </summary>
    protected virtual void InspectSerialExplosion(int nCaller)
    {
        uint currentRemainCount = G5_BlockMgr.get_RemainCountUntilGoal();

        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
        {
            if (m_PrevRemainCount != currentRemainCount)
            {
                SendREQ_GAME_INFO();
            }

            if (currentRemainCount == 0) //모두 터졌으면.. 
            {
                // KeepAlive
                KeepAliver.Check_n_Kick();
            }
        }

        if (currentRemainCount == 0) { return; } // 스테이지 내

        bool IsNoMove = true;
        G5_BlockMgr.UpdateCaculationHint(0);    // 블록에 대한 힌트 계산
        // The local holds the negation of the library's IsNoMove result, and it is tested only
        // after the explosion check fails.
        IsNoMove = !G5_BlockMgr.m_GameLib.IsNoMove();   // 움직일 수 있는 블록이 있는지 체크
        G5_HintMgr.play();
        enum_G5_Explosion_Code Code = G5_BlockMgr.CheckAllExplosionCheck(true);    // Explosion 가능한 블록이 있는지 체크
        if (Code == enum_G5_Explosion_Code.eG5_Explosion_Success)
        {
            // 지속적인 Explosion/Regen
            m_pCommandList.pushClass(new Command_BlocksSerialExplosioning());
            m_pCommandList.pushClass(new Command_BlocksDragDownAndRegening(ref m_pCommandList, false));
        }
        else if (!IsNoMove)
        {
            // 움직일 수 없으면
            m_pCommandList.pushClass(new Command_G5_NoMoving(ref m_pCommandList));
        }
        else
        {
            if (G5_BlockMgr.IsChangeBlock())
            {
                // 변경된 블록정보가 있으면 체인지 블록 Command를 Push한다.
                m_pCommandList.pushClass(new Command_ChangeBlock());
            }
            // Idle상태에서 체이닝이 일어나서 궁극의 뽑기가 실행될 수도 있음. 
            G5_MouseMgr.m_EnableSwapping = true;
        }
    }

    /// <summary>
    /// True when _pt is the cell of an item about to be created; such cells get a change effect
    /// instead of the break effect.
    /// </summary>
    private bool IsHeadItemPt(POINT _pt)
    {
        if (m_pMadeItemBHD == null) { return false; }
        bool bIsHead = false;

        foreach (G5_Block_HD Bhd in m_pMadeItemBHD)
        {
            if (Bhd.m_Index == _pt)
            {
                bIsHead = true;
                break;
            }
        }
        return bIsHead;
    }

    /// <summary>
    /// The first Ice, Fire, ThunderBolt, Blizzard or Meteo entry sets the result with its sort and
    /// cell. Otherwise, the result is set when 7 or more blocks break, or when a weighted total
    /// reaches 7 with Lightning counting as 2. For example, four plain blocks and two Lightning
    /// give 4 + 4 = 8, even though only 6 blocks break.
    /// </summary>
    protected TooManyEffect InspectTooManyEffect()
    {
        TooManyEffect Type = new TooManyEffect();
        if (m_pBlocks_HD == null) { return null; }

        foreach (G5_Block_HD _chkBhd in m_pBlocks_HD)
        {
            enum_G5_Block chkSort = _chkBhd.m_SortOfBlock;
            if (chkSort == enum_G5_Block.eG5_Block_Ice ||
                chkSort == enum_G5_Block.eG5_Block_Fire ||
                chkSort == enum_G5_Block.eG5_Block_ThunderBolt ||
                chkSort == enum_G5_Block.eG5_Block_Blizzard ||
                chkSort == enum_G5_Block.eG5_Block_Meteo)
            {
                Type.IsTrue = true;
                Type.eSort = chkSort;
                Type.Index = _chkBhd.m_Index;
                break;
            }
        }

        // 부술블록수확인
        if (Type.IsTrue == false)
        {
            if (m_pBlocks_HD.Count >= 7) { Type.IsTrue = true; }

            int total = 0;
            foreach (G5_Block_HD _chkBhd in m_pBlocks_HD)
            {
                enum_G5_Block chkSort = _chkBhd.m_SortOfBlock;
                if (chkSort == enum_G5_Block.eG5_Block_Lightning) { total += 2; }
                else total += 1;
            }
            if (total >= 7) { Type.IsTrue = true; }
        }
        return Type;
    }
    protected void InsertEffect_for_Phone(TooManyEffect _Type)
    {
        if (_Type.IsTrue == false) { return; }

        Vector3 Pos = new Vector3();
        Pos = G5_PlayCamera.M_CurrentPosition;

        ST<InstantPrefabMgr>.inst().push_ByPos("effect_prefab/g5_bomb_ef_4", Pos, false);

    }

    /// <summary>
    /// Blocks that stayed in place break with an effect only where no layer tile covers the cell;
    /// blocks that moved in break with no effect. Every start cell is then cleared. Item bombing
    /// runs only after all breaks, using the merged areas from Add_ItemBombing, and only listed
    /// blocks whose start cell lies inside an area are bombed.
    /// </summary>
    protected void Explode_ByList()
    {
        TooManyEffect eTooMany = InspectTooManyEffect();
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {

            if (Bhd.m_Start.Index == Bhd.m_End.Index)
            {
                GameObject pTile = G5_BlockMgr.GetLayer(Bhd.m_Index);
                if (pTile == null)
                {
                    bool IsEffect = true;
                    if (IsHeadItemPt(Bhd.m_Index))
                    {
                        IsEffect = false; // 이펙트 생성하지 않게함.
                        ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_block_change", Bhd.m_Index);
                    }


                    // When the big-blast effect is due, only item sorts keep their own break
                    // effect, so ordinary blocks don't each spawn one.
                    if (eTooMany.IsTrue == true)
                    {
                        if (Bhd.m_SortOfBlock > enum_G5_Block.eG5_Block_Block_Move_Left &&
                            Bhd.m_SortOfBlock < enum_G5_Block.eG5_Block_UncommonEnd)
                        {
                        }
                        else
                            IsEffect = false;
                    }

                    G5_BlockMgr.Break_Block(Bhd.m_Index, IsEffect);
                }
            }
            else
            {
                G5_BlockMgr.Break_Block(Bhd.m_Index, false);
            }

            G5_BlockMgr.Break_Here(Bhd.m_Start.Index);
        }

        // 너무 많이 부셨을 시..
        if (eTooMany.IsTrue) { InsertEffect_for_Phone(eTooMany); }

        List<POINT> ItemList = new List<POINT>();
        ItemList.Clear();
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            if (Bhd.m_SortOfBlock > enum_G5_Block.eG5_Block_Block_Move_Left &&
            Bhd.m_SortOfBlock < enum_G5_Block.eG5_Block_UncommonEnd
            )
            {
                Add_ItemBombing(Bhd.m_Start.Index, Bhd.m_SortOfBlock, ItemList);
            }
        }

        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            // Add_ItemBombing stores each cell once, so each matching block is bombed once.
            foreach (POINT point in ItemList)
            {
                if (Bhd.m_Start.Index == point)
                {
                    G5_BlockMgr.Bombing(Bhd.m_Start.Index, true);
                }
            }
        }

    }


    /// <summary>
    /// 터질시.. 터지는 아이템이나 블록에 대한 사운드 처리
    /// </summary>
    protected void PushSoundWhenExplode()
    {
        // Explosions that create an item play no break sounds here.
        if (m_pMadeItemBHD != null) { return; }

        Vector3 Pos = new Vector3();
        Pos = G5_PlayCamera.M_CurrentPosition;

        // One flag per block sort, indexed by the sort's value, so every listed sort must be below
        // 19. Repeated sorts still give one sound each.
        bool[] bInsert = new bool[19];

        for (int i = 0; i < 19; i++)
        {
            bInsert[i] = false;
        }
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            bInsert[(int)Bhd.m_SortOfBlock] = true;
        }
        for (int i = 0; i < 19; i++)
        {
            if (bInsert[i] == true)
            {
                enum_G5_Block eBlock = (enum_G5_Block)i;
                if (eBlock != enum_G5_Block.eG5_Block_None)
                {

                    if(GlobalMyInfo.mSoundOn)
                    {
                        string IDSTR = ST<G5_BlockNameRule>.inst().getBlockID_DelSound((enum_G5_Block)i);
                        ST<InstantPrefabMgr>.inst().push_ByPos(IDSTR, Pos, false);
                    }
                }
                // When a flagged sort below 5 is reached, even None, which plays nothing, i
                // becomes 5 and the loop step moves it to 6. Any flagged sorts up to 5 after it
                // are skipped.
                if (i < 5) { i = 5; } // 블럭이 아닌경우는.. 패스.
            }
        }
    }

    /// <summary>
    /// Places each new item. It takes a spare block of the item's sort, sets it at the end position
    /// with a z offset, adds it to the field and spawns the birth effect. It then opens the
    /// matching usage guide if the guide manager allows it.
    /// </summary>
    protected void Collecting_byMadeItem()
    {
        if (m_pMadeItemBHD == null) { return; }

        // Guide commands go to the game library's list, which also covers commands built without a
        // list.
        m_pCommandList = G5_BlockMgr.m_GameLib.m_pCommandList;


        foreach (G5_Block_HD Bhd in m_pMadeItemBHD)
        {
            Bhd.m_pBlock = G5_BlockMgr.getSpare(Bhd.m_SortOfBlock);
            if (Bhd.m_pBlock != null)
            {
                G5_Attribute_Block G5AB = Bhd.m_pBlock.GetComponent<G5_Attribute_Block>();
                G5AB.SetIndex(Bhd.m_Index);
                // The z is the initial block z plus the spare block's current z.
                Bhd.m_End.Pos.z = (G5_BlockMgr.m_vInitializeBlockPos.z + Bhd.m_pBlock.transform.position.z);
                G5AB.SetPos(Bhd.m_End.Pos.x, Bhd.m_End.Pos.y, Bhd.m_End.Pos.z);

                G5_BlockMgr.pushBlockToField(ref Bhd.m_pBlock);
            }

            GameObject pEffectObj = ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_item_born", Bhd.m_Index);
            if (pEffectObj == null)
            {
                DebugMessageMgr.Log("ERROR :: 모일때  생성이펙트. ");
            }

            List<GameObject> GuideList = new List<GameObject>();
            POINT Idx = new POINT(Bhd.m_Index);
            GuideList.Add(G5_BlockMgr.GetBlock(Idx, true));
            switch (Bhd.m_SortOfBlock)
            {
                case enum_G5_Block.eG5_Block_Lightning:
                    if(ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.LIGHTNING_USE))              
                        m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.LIGHTNING_USE, GuideList));
                    break;
                case enum_G5_Block.eG5_Block_Ice:
                    if(ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.ICE_USE))
                        m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.ICE_USE, GuideList));
                    break;
                case enum_G5_Block.eG5_Block_Fire:
                    if (ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.FIRE_USE))
                        m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.FIRE_USE, GuideList));
                    break;
                case enum_G5_Block.eG5_Block_ThunderBolt:
                case enum_G5_Block.eG5_Block_Blizzard:
                case enum_G5_Block.eG5_Block_Meteo:
                    if(ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.ITEM_MIX_USE))
                        m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.ITEM_MIX_USE, GuideList));
                    break;

            }
        }
    }

    /// <summary>
    /// The gauge rises by one per call when any bell broke, however many: three bells still add 1.
    /// Nothing charges while the item slots are full. When the gauge fills, it resets to 0 and, if
    /// slots remain, adds item 40500000. For swap-driven explosions, it also opens the bomb guide.
    /// </summary>
    protected void ChargeBellGauge_ByList(bool _Explosion_BySwap)
    {
        bool IsCharged = false;
        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            if (Bhd.m_SortOfBlock == enum_G5_Block.eG5_Block_Bell)
            {
                ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_bell_in_ef", Bhd.m_Index);
                IsCharged = true;
            }
        }

        G5_BellManager BM = ST<G5_BellManager>.inst();
        if (IsCharged && (BM.IsFullItem() == false))
        {
            BM.M_CurrentBellGauge++;
            // full 게이지
            if (BM.IsFullGauge())
            {
                BM.M_CurrentBellGauge = 0;
                if (BM.IsFullItem() == false)
                {
                    BM.PushItem(40500000);
                    G5_GameUI.PushItem();

                    //  풀 게이지 시, 폭탄 사용 가이드에 해당하는 게이지를 넣어놓는다.
                    if (_Explosion_BySwap)
                    {
                        List<GameObject> GuideList = new List<GameObject>();
                        GuideList.Add(G5_GameUI.GetBtnItemParent().gameObject);

                        if(ST<G5_GameGuideMgr>.inst().IsOpenGuide(GuideData.GuideType.BOMB_USE1))
                            m_pCommandList.pushClass(new Command_GuideOpen(GuideData.GuideType.BOMB_USE1, GuideList));
                    }
                }
            }

            G5_GameUI.SetItemGauge(BM.M_CurrentBellGauge);
        }
    }
    public override void release()
    {

    }
    /// <summary>
    /// The first call runs FirstExecute, which clears m_IsFirst; each later call runs DoExecute.
    /// </summary>
    public override void execute()
    {
        if (m_IsFirst)
        {
            FirstExecute();
        }
        else
        {
            DoExecute();
        }
    }

    /// <summary>
    /// Adds the cells an item hits to the list, skipping duplicates; sorts outside the item range
    /// are reported and ignored. The first loop covers TargetBlockCount_Height rows by
    /// TargetBlockLine_Height columns, and the second covers TargetBlockCount_Width columns by
    /// TargetBlockLine_Width rows, each starting at the item cell minus half the size. For an item
    /// at column 4, row 3 with counts of 1 and lines of 3, this gives row 3 across columns 3 to 5,
    /// plus column 4 across rows 2 to 4.
    /// </summary>
    void Add_ItemBombing(POINT _index, enum_G5_Block _SortOfBlock,
        List<POINT> _itemBombingList)
    {

        if (_SortOfBlock <= enum_G5_Block.eG5_Block_Block_Move_Left)  // 6
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!! G5_Log_is not item");
            return;
        }

        if (_SortOfBlock >= enum_G5_Block.eG5_Block_UncommonEnd) // 19
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!! G5_Log_is not item");
            return;
        }

        // 체크 하는 사이즈
        POINT _width = new POINT();
        POINT _height = new POINT();

        _width.m_Height = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockCount_Height;
        _width.m_Width = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockCount_Width;
        _height.m_Height = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockLine_Height;
        _height.m_Width = DataManager.GetGameItemData_ByItemSort(_SortOfBlock).TargetBlockLine_Width;

        int StartWidth = 0;
        int StartHeight = 0;

        StartHeight = _index.m_Height - (_width.m_Height / 2);
        StartWidth = _index.m_Width - (_width.m_Width / 2);

        int StartWidth2 = 0;
        int StartHeight2 = 0;

        StartWidth2 = _index.m_Width - (_height.m_Height / 2);
        StartHeight2 = _index.m_Height - (_height.m_Width / 2);

        bool _isCheck = false;
        for (int h = StartHeight; h < StartHeight + _width.m_Height; ++h)
        {
            for (int w = StartWidth2; w < StartWidth2 + _height.m_Height; ++w)
            {
                if (CheckUsefulness(h, w))
                {
                    _isCheck = false;
                    POINT pt = new POINT(w, h);
                    foreach (POINT _point in _itemBombingList)
                    {
                        if (_point.m_Width == pt.m_Width
                        && _point.m_Height == pt.m_Height)
                        {
                            _isCheck = true;
                        }
                    }

                    if (!_isCheck)
                    {
                        _itemBombingList.Add(pt);
                    }
                }
            }
        }

        for (int h = StartWidth; h < StartWidth + _width.m_Width; ++h)
        {
            for (int w = StartHeight2; w < StartHeight2 + _height.m_Width; ++w)
            {
                // The arguments are swapped because here h walks columns and w walks rows.
                if (CheckUsefulness(w, h))
                {
                    _isCheck = false;
                    POINT pt = new POINT(h, w);
                    foreach (POINT _point in _itemBombingList)
                    {
                        if (_point.m_Width == pt.m_Width
                        && _point.m_Height == pt.m_Height)
                        {
                            _isCheck = true;
                        }
                    }
                    if (!_isCheck)
                    {
                        _itemBombingList.Add(pt);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only for 0 &lt;= Height &lt; m_TotalCountHeight and 0 &lt;= Width &lt;
    /// m_TotalCountWidth, so cells off the board are dropped.
    /// </summary>
    bool CheckUsefulness(int Height, int Width)
    {
        if (Height <= -1)
            return false;
        if (Width <= -1)
            return false;
        if (Height >= G5_Global.m_TotalCountHeight)
            return false;
        if (Width >= G5_Global.m_TotalCountWidth)
            return false;
        return true;
    }
}
