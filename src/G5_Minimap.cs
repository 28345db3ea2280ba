/*
 * Builds a grid of block sprites, centered under a parent object, and switches each sprite's
 * animation by cell state. Init must run first, and Release destroys the sprites that Init
 * created.
 */
using UnityEngine;

public class G5_Minimap
{
    private PackedSprite[][] m_ppBlocks;
    private int m_nMapWidth = 0;
    private int m_nMapHeight = 0;

    private string m_strBlockPrefab = "ui_data/prefab/G5_adv_play@play_ui_img_block";
    
    public G5_Minimap()
    {

    }

    ~G5_Minimap()
    {
        m_ppBlocks = null;
    }

    public void Init(int nMapWid, int nMapHgt, float fBlockDist)
    {
        m_nMapWidth = nMapWid;
        m_nMapHeight = nMapHgt;

		GameObject pParent = GameObject.Find("G5_play_ui_sta_minimapBlock_multi");

		//상황판 중앙으로 정렬한다
		Vector3 vStartPos = new Vector3(-m_nMapWidth * fBlockDist / 2, (m_nMapHeight* fBlockDist / 2), 0.0f);
		
        m_ppBlocks = new PackedSprite[10][];

        for (int i = 0; i < m_nMapWidth; i++)
        {
            m_ppBlocks[i] = new PackedSprite[8];
            for (int j = 0; j < m_nMapHeight; j++)
            {
                // Each sprite is placed at z 1, in the parent's space, and is stored by column
                // then row.
                GameObject obj = G5_OneLobby.inst.CreateObj(m_strBlockPrefab, pParent.transform, new Vector3(vStartPos.x + (fBlockDist * i), vStartPos.y - (fBlockDist * j), 1.0f));

                m_ppBlocks[i][j] = obj.GetComponent<PackedSprite>();
            }
        }
    }

    public void Release()
    {
        for (int i = 0; i < m_nMapWidth; i++)
        {
            for (int j = 0; j < m_nMapHeight; j++)
            {
                G5_OneLobby.inst.DestroyObj(m_ppBlocks[i][j].gameObject);
            }
        }
    }

    public void SetBlockState(int x, int y, int nState)
    {
        // State 0 plays animation 1, and any other value plays animation 0.
        if (nState == 0)
        {
            m_ppBlocks[x][y].PlayAnim(1);
        }
        else
        {
            m_ppBlocks[x][y].PlayAnim(0);
        }
    }
}
