/*
 * Clears the blocks picked for a bomb. The constructor has G5_BlockMgr.DoUseItem fill m_pBlocks_HD
 * for the target cell and block sort. FirstExecute queues each found block's move and updates its
 * index; for an item bomb it also makes a bomb at the target cell and pops the item. DoExecute
 * runs the base movement and, once complete, calls G5_BlockMgr.Bombing on every entry.
 */
using UnityEngine;

public class Command_BlocksBombing : Command_BlocksMoving
{
    /// <summary>
    /// Set in the constructor from _BombID, where 0 leaves it false and any other value sets it
    /// true; FirstExecute reads it to decide whether to make a bomb and pop an item.
    /// </summary>
    private bool m_ByBombItem = false;
    private G5_Bomb_Attribute m_BombAttribute;
    
	public Command_BlocksBombing(G5_Bomb_Attribute _BombAttribute)
    {
        G5_GameUI.SetNoMove(false);

		
        enum_G5_Block SortOfBlocks = _BombAttribute._Sort;

        if(_BombAttribute._BombID == 0)
           m_ByBombItem = false;
        else
           m_ByBombItem = true;

 
        G5_BlockMgr.DoUseItem(
 
            ref m_pBlocks_HD,

                                _BombAttribute._TargetScale_Width, 
                                _BombAttribute._TargetScale_Height, 
                                SortOfBlocks);
 
 
        m_BombAttribute = _BombAttribute;
		
        Push_IgnoreList();
    }

    protected override void FirstExecute()
    {
        foreach(G5_Block_HD i in m_pBlocks_HD)
        {
            GameObject pOneBlock = G5_BlockMgr.GetBlock(i.m_Start.Index, false);

            if(pOneBlock != null)
            {
                G5_Attribute_Block Attr_Block = pOneBlock.GetComponent<G5_Attribute_Block>();
                Attr_Block.AddNext_ByIndex(i.m_Start.Index, i.m_End.Index, m_MovingSpeed, i.m_ImmediatelyAction);

                i.m_pBlock = pOneBlock;
            }
        }

        // Indices are set only after every block has been looked up by its start index in the loop
        // above; entries whose GetBlock returned null are skipped.
        foreach(G5_Block_HD i in m_pBlocks_HD)
        {
            if(i.m_pBlock != null)
            {
                G5_Attribute_Block Attr_Block = i.m_pBlock.GetComponent<G5_Attribute_Block>();
                Attr_Block.SetIndex(i.m_End.Index);
            }
        }
		
		
		// UseingItem		
		if(m_ByBombItem)
		{
	        // 아이템 사용
	        foreach(G5_Block_HD i in m_pBlocks_HD)
	        {
	            if(i.m_Index.m_Width == m_BombAttribute._TargetScale_Width 
	            && i.m_Index.m_Height == m_BombAttribute._TargetScale_Height)
	            {
	                G5_BlockMgr.MakeBomb(i.m_Index);
	            }
	        }

			
	        ST<G5_BellManager>.inst().PopItem();
			
            G5_GameUI.PopItem();
		}

		PushSoundWhenExplode();

		
        m_IsFirst = false;
    }

    protected override void DoExecute()
    {
        base.DoExecute();

        if(m_IsComplete)
        {
            // With too many effects, only sorts 7 to 18 pass true to Bombing: sort 10 gets true,
            // sorts 6 and 19 get false. Otherwise every block gets true.
            TooManyEffect ttf = InspectTooManyEffect();
          
            foreach(G5_Block_HD i in m_pBlocks_HD)
            {
                bool sw = true;
                
                if(ttf.IsTrue)
                {
                    if(!((int)i.m_SortOfBlock > 6
                     && (int)i.m_SortOfBlock < 19))
                    {
                        sw = false;
                    }
                }
                
                G5_BlockMgr.Bombing(i.m_Index, sw);
            }

            if(ttf.IsTrue)
            {
                InsertEffect_for_Phone(ttf);
            }
        }
    }
}
