/*
 * Scatters every board block to random points at the end of a game and, after a short wait, shows
 * one closing effect. The constructor takes all blocks and puts their cells on the ignore list.
 * The first run gives each block its flight, and later runs keep the blocks moving through the
 * base class while timing the effect.
 */
using UnityEngine;

public class Command_BlocksEnding : Command_BlocksMoving
{
    private bool m_IsCreateEffect = false;
    private float m_delay = 0.0f;

    /// <summary>
    /// Candidate x and y targets. Each block picks one entry from each array independently, so
    /// indices 0 and 6 send a block toward (55, -50).
    /// </summary>
    private int[] _x = new int[11] { 55, 50, 45, 40, 35, 30, -35, -40, -45, -50, -55 };
    private int[] _y = new int[11] { 30, 35, 40, 45, 50, 55, -50, -45, -40, -35, -30 };
    public Command_BlocksEnding() : base()
    {
        G5_BlockMgr.GetAllBlock(ref m_pBlocks_HD);
        Push_IgnoreList();
    }

    ~Command_BlocksEnding()
    {
        _x = null;
        _y = null;
    }

    protected override void FirstExecute()
    {
        base.FirstExecute();
        m_IsFirst = false;

        foreach (G5_Block_HD Bhd in m_pBlocks_HD)
        {
            G5_Attribute_Block G5AB = Bhd.m_pBlock.GetComponent<G5_Attribute_Block>();
            G5AB.SetIndex(Bhd.m_Index);

            // Random.Range with int bounds excludes the upper bound, so indices run from 0 to 10.
            int _randomX = Random.Range(0, _x.Length);
            int _randomY = Random.Range(0, _y.Length);
            Vector3 _pos = new Vector3(_x[_randomX], _y[_randomY], Bhd.m_Start.Pos.z);
            // Keeps the start z so only x and y change; this target is added after the
            // start-to-end move that base.FirstExecute set up.
            G5AB.AddNext_ByPos(Bhd.m_Start.Pos, _pos, 0.5f, false);

        }
    }
    protected override void DoExecute()
    {
        base.DoExecute();

        // Time adds up across frames, and base.DoExecute above keeps blocks moving even during the
        // 0.7 second wait.
        m_delay += Time.deltaTime;

        if (m_delay < 0.7f) { return; }


        // The flag limits the effect to one spawn. Multi mode loads the game-end effect and every
        // other mode loads the clear effect.
        if (m_IsCreateEffect != true)
        {
            Vector3 Pos = new Vector3();
            Pos = G5_PlayCamera.M_CurrentPosition;

            string _gameEndPrefabName;
            if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
            {
                _gameEndPrefabName = "effect_prefab/g5_gameend";
            }
            else
            {
                _gameEndPrefabName = "effect_prefab/g5_gameclear";
            }

            ST<InstantPrefabMgr>.inst().push_ByPos(_gameEndPrefabName, Pos, false);
        }
        m_IsCreateEffect = true;
    }
}
