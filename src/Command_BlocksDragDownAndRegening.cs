/*
 * Drops blocks down and regenerates new ones after a clear. The constructor has
 * G5_BlockMgr.DoDragDownAndRegen fill m_pBlocks_HD, stores the remaining count until the goal in
 * GlobalMyInfo and turns off mouse input when that count is zero. FirstExecute ends the stage when
 * no count remains. It fetches a GameObject for each entry that has none and gives it a
 * destination, then sends regenerated blocks to their position and onto the field. Once movement
 * completes, DoExecute plays the drop animation on each block, checks for chained explosions and
 * shows the remaining count.
 */
using UnityEngine;

public class Command_BlocksDragDownAndRegening : Command_BlocksMoving
{
    private uint m_RemainCount = 0;

	public Command_BlocksDragDownAndRegening(ref CommandList _CommandList, bool _DoPrioritize) : base(ref _CommandList)
    {
        G5_BlockMgr.DoDragDownAndRegen(ref m_pBlocks_HD, _DoPrioritize);
		
        Push_IgnoreList();

        m_RemainCount                           = G5_BlockMgr.get_RemainCountUntilGoal();
		GlobalMyInfo.m_CountOfRemainBlock[0]    = m_RemainCount;
		
		if(m_RemainCount == 0)
		{
			G5_MouseMgr.m_EnableSwapping = false;
        	G5_MouseMgr.m_Enable = false;
		}
	}

    protected override void FirstExecute()
    {
		// The count is queried again here rather than read from m_RemainCount. In Multi mode no
		// clear state is pushed, but further pushes to the command list are disabled in every
		// mode.
		if(G5_BlockMgr.get_RemainCountUntilGoal() == 0)
		{
            if (GlobalMyInfo.m_CurrentMode != Constants.eGameMode.Multi)
            {
                m_pCommandList.pushClass(new Command_ChangeGameState(GameStateMgr.eState.Clear, 1.0f));
            }
			m_pCommandList.m_EnablePush = false;
		}

        // GameData를 기준으로 한 낙하 속도.
        m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfDragdown;

        int count = m_pBlocks_HD.Count;

        for(int i = 0; i < count; ++i)
        {
            G5_Block_HD pOneBlock_HD = m_pBlocks_HD[i];

            // Start부터 체크작업.
            if((pOneBlock_HD.m_pBlock == null))
            {
				// POINT입력에 의해 해당하는 blockPrefab를 가져온다.
                pOneBlock_HD.m_pBlock                   = G5_BlockMgr.GetBlock(pOneBlock_HD.m_Start.Index, true);


				// GetBlock를 했는데 널처리가 되면,
				if (pOneBlock_HD.m_pBlock == null)
                {
                    ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(ST<Util>.inst().makeLogString("DragDown Error : ", pOneBlock_HD.m_Index));
                }
                else
                {
                    AddDestination_ByIndex(ref pOneBlock_HD);

                    G5_Attribute_Block Attr_Block = pOneBlock_HD.m_pBlock.GetComponent<G5_Attribute_Block>();

					// G5_Attribute_Block 컴포넌트를 가져오려 했는데, 널처리가 되었으면,
                    if(Attr_Block == null)
                    {
                        ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(ST<Util>.inst().makeLogString("DragDown Error : ", pOneBlock_HD.m_Index));
                    }

                    Attr_Block.SetIndex(pOneBlock_HD.m_Index);
                }
            }
        }

        // 위의 Start -> End가 완료되면...
        for(int i = 0; i < count; ++i)
        {
            G5_Block_HD pOneBlock_HD = m_pBlocks_HD[i];
            // Runs after every entry has its first destination, so regenerated blocks get their
            // positional destination only after the index pass.
            G5_Attribute_Block Attr_Block = pOneBlock_HD.m_pBlock.GetComponent<G5_Attribute_Block>();

			if (Attr_Block.m_IsRegenerate == true)
			{
                AddDestination_ByPosition(ref pOneBlock_HD); 
	            Attr_Block.SetIndex(pOneBlock_HD.m_Index);
	   
	            G5_BlockMgr.pushBlockToField(ref pOneBlock_HD.m_pBlock);
			}
        }

        m_IsFirst = false;
    }

    protected override void DoExecute()
    {
        base.DoExecute();

        if(m_IsComplete)
        {
            foreach(G5_Block_HD i in m_pBlocks_HD)
            {
               G5_Attribute_Block Attr_Block = i.m_pBlock.GetComponent<G5_Attribute_Block>();
               Attr_Block.SetAnimation("drop");
			}

            InspectSerialExplosion(1);
			
			G5_GameUI.SetRemainCount(m_RemainCount);
        }
    }
}
