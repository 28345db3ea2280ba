using System.Collections.Generic;
using System.IO;
using Xunit;

// The rules as the play scene drives them: a map file read by G5Map_Tool, the board set up by
// G5_Lib.Init, then swaps, explosions, drops and the hint search through G5_Lib.
public class GameplayTests
{
    // The game's tables, loaded once a domain (G5_OneLobby.Start's first steps).
    internal static void LoadTables()
    {
        if (DataManager.mDgExp.Count == 0)
        {
            DataManager.Init();
            GlobalMyInfo.Init();
        }
    }

    static GameplayTests()
    {
        // What G5_OneLobby.Start loads first, and the adventure map the play scene is entered with.
        LoadTables();
        foreach (uint code in DataManager.GetMapData()[0].Keys)
        {
            GlobalMyInfo.m_StageData.CurrentMapCode = code;
            break;
        }
    }

    // Writes a map file whose every cell has a Normal board and whose every pattern is grid
    // (rows of colours), then loads it and sets the board up as G5_BlockMgr.Initialize does.
    internal static G5_Lib Play(string name, int[,] grid)
    {
        int h = grid.GetLength(0), w = grid.GetLength(1);
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        bw.Write(new byte[] { 100, (byte)w, (byte)h });
        for (int x = 0; x < w; ++x)
            for (int y = 0; y < h; ++y)
                bw.Write(new byte[] { 1, 1, 1 });       // installed, Normal board, no layer
        bw.Write(new byte[] { 5, 5 });                  // colours of pattern sets A and B
        for (int p = 0; p < 2 * 7; ++p)
            for (int x = 0; x < w; ++x)
                for (int y = 0; y < h; ++y)
                    bw.Write((byte)grid[y, x]);
        string dir = Path.Combine(Path.GetDirectoryName(typeof(UnityEngine.Resources).Assembly.Location), "Resources", "MapFile");
        Directory.CreateDirectory(dir);
        File.WriteAllBytes(Path.Combine(dir, name + ".bytes"), ms.ToArray());

        // In adventure mode, whatever another test of this domain played last.
        GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Adventure;
        ST<G5Map_Tool>.inst().Load(name);
        G5_Lib lib = G5_BlockMgr.m_GameLib;
        lib.Init();
        lib.InitCount();
        CommandList commands = new CommandList();
        commands.Initialize();
        lib.SetCommandList(ref commands);
        return lib;
    }

    // One move: swapping (3,2) with (3,3) lines up three 0s in row 3.
    static readonly int[,] OneMove =
    {
        { 0, 1, 2, 3, 0 },
        { 1, 2, 3, 0, 1 },
        { 2, 3, 0, 1, 2 },
        { 0, 0, 1, 0, 3 },
        { 3, 1, 2, 2, 0 },
    };

    // Swaps as Command_BlocksSwapping, _Explosioning and _DragDownAndRegening do.
    static void Swap(G5_Lib lib, byte y, byte x, enum_G5_Move_Direction dir)
    {
        Assert.Equal(enum_G5_Swap_Code.eG5_Swap_Success, lib.CheckBoardSwap(y, x, dir));
        lib.BoardSwap(y, x, dir);
        Assert.Equal(enum_G5_Explosion_Code.eG5_Explosion_Success, lib.BoardExplosion(false));
        List<G5_Block_HD> moves = new List<G5_Block_HD>();
        lib.BoardDrop(ref moves, -1);
        lib.BoardRegen();
    }

    [Fact]
    public void ASwapLiningUpThreeClearsAndDropsAndOneLiningUpNothingIsRefused()
    {
        G5_Lib lib = Play("test_swap", OneMove);

        Assert.Equal(enum_G5_Swap_Code.eG5_Swap_Fail, lib.CheckBoardSwap(0, 0, enum_G5_Move_Direction.eG5_Move_Direction_Right));
        Assert.Equal(enum_G5_Block.eG5_Block_1, lib.m_Board[0, 0].m_eBlock);
        Assert.Equal(enum_G5_Block.eG5_Block_2, lib.m_Board[0, 1].m_eBlock);

        Swap(lib, 3, 2, enum_G5_Move_Direction.eG5_Move_Direction_Right);

        for (int x = 0; x < 3; ++x)
        {
            Assert.Equal(enum_G5_Board.eG5_Board_Clear, lib.m_Board[3, x].m_eBoard);
            for (int y = 1; y <= 3; ++y)
                Assert.Equal((enum_G5_Block)OneMove[y - 1, x], lib.m_Board[y, x].m_eBlock);
            Assert.True(lib.m_Board[0, x].m_eBlock < enum_G5_Block.eG5_Block_Max);
        }
        Assert.Equal(enum_G5_Block.eG5_Block_2, lib.m_Board[3, 3].m_eBlock);
        Assert.Equal(enum_G5_Board.eG5_Board_Normal, lib.m_Board[3, 3].m_eBoard);
    }

    [Fact]
    public void ALineOfFiveMakesAnItemBlock()
    {
        // Owning the ice emblem lets a row of five make a Blizzard.
        GlobalMyInfo.mMyEmblems.GetEmblem(ST<G5_EquipSkill_ByEmblemCode>.inst().m_Ice).ForceSetCount(int.MaxValue);
        ST<G5_EquipSkill_ByEmblemCode>.inst().Inspect_CreationEquipItemByMyEmblem();
        G5_Lib lib = Play("test_five", new int[,]
        {
            { 1, 2, 3, 1, 2, 3 },
            { 2, 3, 0, 2, 3, 1 },
            { 0, 0, 1, 0, 0, 2 },
            { 3, 1, 2, 3, 1, 0 },
            { 1, 2, 3, 1, 2, 3 },
        });

        Swap(lib, 2, 2, enum_G5_Move_Direction.eG5_Move_Direction_Up);

        Assert.Equal(enum_G5_Block.eG5_Block_Blizzard, lib.m_Board[2, 2].m_eBlock);
        Assert.True(lib.CheckItem(2, 2));
        Assert.Equal(1, ST<G5_Item_Manager>.inst().m_IceCount);
    }

    [Fact]
    public void TheHintSearchFindsAMoveOrReportsNone()
    {
        G5_Lib lib = Play("test_hint", OneMove);
        lib.UpdateCaculationHint(0);
        Assert.False(lib.IsNoMove());
        HintData hint = lib.GetHint();
        Assert.Equal(enum_G5_Swap_Code.eG5_Swap_Success, lib.CheckBoardSwap((byte)hint.Height, (byte)hint.Width, hint.Direction));

        int[,] none = new int[5, 5];
        for (int y = 0; y < 5; ++y)
            for (int x = 0; x < 5; ++x)
                none[y, x] = (x + 2 * y) % 4;
        lib = Play("test_nomove", none);
        lib.UpdateCaculationHint(0);
        Assert.True(lib.IsNoMove());
        Assert.Null(lib.GetHint());
    }
}
