/// <summary>
/// Moves two blocks for a player swap, or moves them back when _IsRollBack is set, using the block
/// manager's layout at swapping speed. It clears the mouse selection on every update while the move
/// runs.
/// </summary>
public class Command_BlocksSwapping : Command_BlocksMoving
{
    public Command_BlocksSwapping(int _IndexX, int _IndexY, enum_G5_Move_Direction _Direction, bool _IsRollBack)
        : base()
    {
        if (_IsRollBack)
        {
            G5_BlockMgr.DoRollBack(ref m_pBlocks_HD, _IndexX, _IndexY, _Direction);
        }
        else
        {
            G5_BlockMgr.DoSwap(ref m_pBlocks_HD, _IndexX, _IndexY, _Direction);
        }
        Push_IgnoreList();
    }

    protected override void FirstExecute()
    {
        m_MovingSpeed = ST<G5_Global>.inst().m_SpeedOfSwapping;
        base.FirstExecute();
    }
    protected override void DoExecute()
    {
        base.DoExecute();
        G5_MouseMgr.CancelClickedObj();
    }
    public override void release() { }
}
