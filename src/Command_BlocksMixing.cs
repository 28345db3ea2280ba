/*
 * Shuffles the board. The constructor gets the new layout from the block manager, turns off mouse
 * input and puts the cells on the ignore list. The first run empties the field and flies a fresh
 * block of each sort from its old cell to its new one. The run that finds every block arrived
 * restores input and checks for chain explosions or a stuck board.
 */
using UnityEngine;

public class Command_BlocksMixing : Command_BlocksMoving
{
    public Command_BlocksMixing(ref CommandList _CommandList)
        : base(ref _CommandList)
    {
        G5_GameUI.SetNoMove(false);
        G5_BlockMgr.DoMix(ref m_pBlocks_HD);
        G5_MouseMgr.m_Enable = false;
        Push_IgnoreList();
    }

    protected override void FirstExecute()
    {
        // When no goal remains, non-Multi modes schedule the clear state after 1.0 and further
        // pushes are disabled. The mix still plays out.
        if (G5_BlockMgr.get_RemainCountUntilGoal() == 0)
        {
            if (GlobalMyInfo.m_CurrentMode != Constants.eGameMode.Multi)
            {
                m_pCommandList.pushClass(new Command_ChangeGameState(
                    GameStateMgr.eState.Clear, 1.0f));
            }
            m_pCommandList.m_EnablePush = false;
        }

        m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfMixing;
        // 힌트 제거
        G5_HintMgr.DestroyAll();
        // 필드에서 제거
        G5_BlockMgr.popBlockfromField_All();

        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            // The base FirstExecute reuses blocks found on the field. This one takes a spare block
            // of each sort because the field was just emptied.
            Bhd.m_pBlock = G5_BlockMgr.getSpare(Bhd.m_SortOfBlock);

            G5_Attribute_Block G5AB = Bhd.m_pBlock.GetComponent<G5_Attribute_Block>();
            G5AB.SetIndex(Bhd.m_Index);
            G5AB.AddNext_ByIndex(Bhd.m_Start.Index, Bhd.m_End.Index, m_MovingSpeed, Bhd.m_ImmediatelyAction);

            G5_BlockMgr.pushBlockToField(ref Bhd.m_pBlock);
        }

        // 믹스 이펙트
        ST<InstantPrefabMgr>.inst().push("effect_prefab/g5_mix_ef");

        G5_HintMgr.DestroyAll();
        m_IsFirst = false;
    }
    protected override void DoExecute()
    {
        base.DoExecute();

        if (m_IsComplete)
        {
            foreach (G5_Block_HD Bhd in m_pBlocks_HD)
            {
                G5_Attribute_Block G5AB = Bhd.m_pBlock.GetComponent<G5_Attribute_Block>();
                G5AB.SetAnimation("drop");
            }
            G5_GameUI.m_IsNoMoving = false;
            G5_MouseMgr.m_Enable = true;
            // Input is restored first, so this check can push explosions or a no-move command, or
            // re-enable swapping.
            InspectSerialExplosion(2);
        }
    }

    public override void release() { }

}
