/*
 * Runs a chain explosion found after the board settles. Blocks picked by the block manager fly at
 * collecting speed, then break. They charge the bell gauge without the swap-only bomb guide and
 * place any new items.
 */
using UnityEngine;


public class Command_BlocksSerialExplosioning : Command_BlocksMoving
{

    private int m_Score;
    public Command_BlocksSerialExplosioning()
        : base()
    {
        G5_BlockMgr.DoSerialExplosion(ref m_pBlocks_HD, out m_pMadeItemBHD);
        Push_IgnoreList();
    }

    protected override void FirstExecute()
    {
        m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfCollecting;
        base.FirstExecute();

        PushSoundWhenExplode();
    }

    protected override void DoExecute()
    {
        base.DoExecute();
        if (m_IsComplete)
        {
            Explode_ByList();
            ChargeBellGauge_ByList(false);
            Collecting_byMadeItem();
        }
    }
    public override void release() { }
}
