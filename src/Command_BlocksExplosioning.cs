/*
 * Runs one explosion step. The constructor gets from the block manager the blocks to blow up, the
 * combo bonus blocks, the combo count and any items to create, then puts those cells on the ignore
 * list. The first run flies the blocks at collecting speed and shows combo feedback. Once every
 * block has arrived, the list is broken, combo bonuses are resolved, the bell gauge is charged and
 * new items are placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Command_BlocksExplosioning : Command_BlocksMoving
{
    List<G5_Block_HD> m_pBonusHD;
    int m_CountOfCombo;

    public Command_BlocksExplosioning(ref CommandList _CommandList)
        : base(ref _CommandList)
    {
        G5_BlockMgr.DoExplosion(ref m_pBlocks_HD, out m_pBonusHD, ref m_CountOfCombo, out m_pMadeItemBHD);
        Push_IgnoreList();
    }

    protected override void FirstExecute()
    {
        // Set before base.FirstExecute because that call passes m_MovingSpeed to each block's
        // move.
        m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfCollecting;
        base.FirstExecute();

        if (m_pBonusHD != null)
        {
            foreach (G5_Block_HD Hd in m_pBonusHD)
            {
                ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_combo_light_ef", Hd.m_Index);
            }
        }

        Vector3 Pos = new Vector3();
        Pos = G5_PlayCamera.M_CurrentPosition;
        if (m_CountOfCombo != 0)
        {
            // The count is part of the prefab name, so a combo of 3 loads
            // effect_prefab/g5_combo_num_3.
            ST<InstantPrefabMgr>.inst().push_ByPos("effect_prefab/g5_combo_num_" + m_CountOfCombo, Pos, false);
        }

        //combo수가 가장높을떄.. UIdata에 저장함.
        if (G5_OneLobby.inst.m_GameMain.m_MaxComboCount < m_CountOfCombo)
        {
            // The count is stored as a byte, so values above 255 wrap.
            G5_OneLobby.inst.m_GameMain.m_MaxComboCount = (byte)m_CountOfCombo;
        }

        PushSoundWhenExplode();
    }



    protected override void DoExecute()
    {
        base.DoExecute();

        if (m_IsComplete)
        {
            Explode_ByList();
            ComboExplode_ByList();
            // true marks this as a swap-driven explosion, which lets a full bell gauge open the
            // bomb guide.
            ChargeBellGauge_ByList(true);
            Collecting_byMadeItem();
        }
    }

    public override void release() { }

    #region Static_Function
    /// <summary>
    /// Breaks each bonus block whose cell has no layer tile and clears its start cell. If any bonus
    /// block is an item sort, every bonus start cell is bombed, but only after all the breaks are
    /// done.
    /// </summary>
    protected void ComboExplode_ByList()
    {
        bool ComboItemUse = false;
        if (m_pBonusHD == null) { return; }
        foreach (G5_Block_HD Bhd in m_pBonusHD)
        {
            if (
            Bhd.m_SortOfBlock > enum_G5_Block.eG5_Block_Block_Move_Left &&
            Bhd.m_SortOfBlock < enum_G5_Block.eG5_Block_UncommonEnd
            )
            {
                ComboItemUse = true;
            }

            GameObject pTile = G5_BlockMgr.GetLayer(Bhd.m_Index);
            if (pTile == null)
            {
                bool IsEffect = true;
                G5_BlockMgr.Break_Block(Bhd.m_Index, IsEffect);
            }

            G5_BlockMgr.Break_Here(Bhd.m_Start.Index);
        }

        if (ComboItemUse)
        {
            foreach (G5_Block_HD Bhd in m_pBonusHD)
            {
                G5_BlockMgr.Bombing(Bhd.m_Start.Index, true);
            }
        }
    }
   
    #endregion
}
