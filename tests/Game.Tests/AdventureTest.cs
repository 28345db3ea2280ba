using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using static Session;
using Lobby = G5_OneLobby.E_LOBBY_TYPE;

// The adventure mode. The job runs through the Player against the server stand-in, each in
// an application domain of its own, and a second Player logs the member in again; the rules it rests
// on run on the game's tables here.
public class AdventureTest
{
    [Fact]
    public void MemberOneClearsTheFirstMapPlaysTheNextPausesContinuesOnceAndFindsItOpenLater()
    {
        AppDomain server = AppDomain.CreateDomain("server", null, AppDomain.CurrentDomain.SetupInformation);
        AppDomain player = AppDomain.CreateDomain("player", null, AppDomain.CurrentDomain.SetupInformation);
        AppDomain again = AppDomain.CreateDomain("again", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            server.DoCallBack(GameServerLoginTest.StartServer);
            player.SetData("port", server.GetData("port"));
            player.DoCallBack(Play);
            string[] shows = Shows(player);
            Assert.Equal(12, shows.Length);
            // The first stage is open, the next one locked; in it, only the first map.
            Assert.Contains("\"Stage 2 is locked | Clear the last map of Stage 1", shows[0]);
            Assert.Contains("Map_50110000 (240, 160) button", shows[1]);
            Assert.DoesNotContain("Map_50110000 (240, 160) button (disabled)", shows[1]);
            Assert.Contains("Map_50110001 (240, 160) button (disabled)", shows[1]);
            // At level 1 the start effect's end puts a hint on the board, before the idle hint's 5 seconds
            // of the 60; the hint button's count stays.
            Assert.Contains("HintEffect_", shows[2]);
            Assert.InRange(int.Parse(Between(shows[3], "G5_play_ui_txt_timebar (240, 160) \"0:", "\"")), 56, 59);
            Assert.Contains("G5_play_ui_bt_minimap_hintNum_1 (240, 160) \"3\"", shows[3]);
            // One swap clears the three goal boards in seconds: grade S, its coins and exp on stage 0.
            Assert.Contains("G5_advClear_ui_txt_coin (240, 160) \"x50\"", shows[4]);
            Assert.Contains("\"Level up! | Congratulations! Your level went up.\"", shows[4]);
            Assert.Contains("G5_advClear_ui_txt_grade (240, 160) \"30 / 40\"", shows[5]);
            // The result's main button plays the next map, with its five goal boards.
            Assert.Contains("G5_adv_play_ui_sta_minimap_clearBlock (240, 160) \"005\"", shows[6]);
            // The clock stands while paused, and runs again after the resume.
            Assert.Equal(Between(shows[7], "G5_play_ui_txt_timebar (240, 160) \"", "\""), Between(shows[8], "G5_play_ui_txt_timebar (240, 160) \"", "\""));
            // The level's cash pays one continue, which gives the map's time again; the next is refused.
            Assert.Contains("G5_play_ui_txt_timebar (240, 160) \"1:0", shows[9]);
            Assert.Contains("\"Continue | You do not have enough diamonds to continue.\"", shows[10]);
            // Stopping leads back to the map screen, where the cleared map's link is open.
            Assert.Contains("Map_50110001 (240, 160) button", shows[11]);
            Assert.DoesNotContain("Map_50110001 (240, 160) button (disabled)", shows[11]);

            again.SetData("port", server.GetData("port"));
            again.DoCallBack(LogInAgain);
            shows = Shows(again);
            // The server kept the coins, the level and the grade.
            Assert.Contains("G5_grademoney_ui_txt_coin (240, 160) \"80\"", shows[0]);
            Assert.Contains("G5_grademoney_ui_txt_lv (240, 160) \"Lv.2\"", shows[0]);
            Assert.Contains("G5_grademoney_ui_txt_cash (240, 160) \"0\"", shows[0]);
            Assert.Contains("Map_finish_00", shows[1]);
            Assert.DoesNotContain("Map_50110001 (240, 160) button (disabled)", shows[1]);
            Assert.Contains("Map_50110002 (240, 160) button (disabled)", shows[1]);
        }
        finally
        {
            AppDomain.Unload(again);
            AppDomain.Unload(player);
            AppDomain.Unload(server);
        }
    }

    static string[] Shows(AppDomain domain)
    {
        return ((string)domain.GetData("output")).Split(new string[] { "show:" }, StringSplitOptions.RemoveEmptyEntries);
    }

    internal static string Between(string s, string start, string end)
    {
        int i = s.IndexOf(start) + start.Length;
        return s.Substring(i, s.IndexOf(end, i) - i);
    }

    // The commands, and the screens that the logins wait for (the login's time varies with the machine).
    internal static void Run(List<object> commands)
    {
        string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Player.Configure(new string[] { "--data", data, "--server", "127.0.0.1:" + AppDomain.CurrentDomain.GetData("port") });
        StringWriter output = new StringWriter();
        new Player(output).Run(new User(commands.ToArray()));
        AppDomain.CurrentDomain.SetData("output", output.ToString());
        Directory.Delete(data, true);
    }

    static void Play()
    {
        List<object> commands = new List<object> { "key F1", On(Lobby.SELECT_ADDRESS), "click G5_address_ui_bt_cancel", "wait 2",
            "click G5_main_ui_bt_adv", "wait 2" };
        for (int i = 0; i < 7; i++) commands.AddRange(new string[] { "click G5_ad_story_ui_bt_next0", "wait 0.3" });
        // The goal boards are row 3's columns 4 to 6; the block at column 6 of row 4 moves up into them.
        commands.AddRange(new object[] { "wait 1", "click G5_adv_stageselect_ui_bt_map01_0", "wait 0.5",
            "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end", "click G5_adv_stageselect_ui_bt_map00", "wait 3",
            "show Map_5011000", "click Map_50110000", Until(() => G5_HintMgr.IsHintOnScreen()), "show HintEffect", "show G5_play_ui_",
            "drag 154 143 154 177", "wait 2",
            "click G5_play_guide_ui_bt_exit", "wait 2", "click G5_play_guide_ui_bt_exit", "wait 6",
            "show G5_", "click G5_sistemPopup_ui_bt_end", "wait 2" });
        for (int i = 0; i < 2; i++) commands.AddRange(new string[] { "click G5_advClear_ui_dia_emblum", "wait 1" });
        // The editor's key R runs the clock on by 10 seconds.
        commands.AddRange(new string[] { "wait 6", "show G5_advClear_ui_txt_grade",
            "click G5_advClear_ui_bt_main", "wait 6", "show G5_adv_play_ui_sta",
            "click G5_play_ui_bt_paused", "wait 0.5", "show G5_play_ui_txt_timebar", "wait 1.5", "show G5_play_ui_txt_timebar",
            "click G5_play_ui_bt_resume", "key R", "key R", "key R", "key R", "key R", "key R", "key R", "wait 2",
            "click G5_adv_play_ui_bt_timeup_Play", "wait 2", "show G5_play_ui_txt_timebar",
            "key R", "key R", "key R", "key R", "key R", "key R", "key R", "wait 2",
            "click G5_adv_play_ui_bt_timeup_Play", "wait 0.5", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
            "click G5_adv_play_ui_bt_timeup_Stop", "wait 3", "show Map_50110001" });
        Run(commands);
    }

    static void LogInAgain()
    {
        Run(new List<object> { "key F1", On(Lobby.DART), "click G5_roulette_ui_bt_end", "wait 2", "show G5_grademoney_ui_txt",
            "click G5_main_ui_bt_adv", "wait 2", "click G5_adv_stageselect_ui_bt_map00", "wait 3", "show Map_" });
    }

    [Fact]
    public void TheGradeComesFromTheTimeLeftAgainstTheStagesShares()
    {
        GameplayTests.LoadTables();
        G5_Score_Manager score = ST<G5_Score_Manager>.inst();
        score.Init();
        GlobalMyInfo.m_StageData.CurrentStage = 0;
        // A 60 second map: S from 36 seconds left, A from 24, B from 12, then C.
        G5_GameUI.InitRemainTime_Max(60);
        int[] left = { 60, 36, 35, 24, 23, 12, 11, 0 };
        MyMap.Grade[] grades = { MyMap.Grade.S, MyMap.Grade.S, MyMap.Grade.A, MyMap.Grade.A, MyMap.Grade.B, MyMap.Grade.B, MyMap.Grade.C, MyMap.Grade.C };
        for (int i = 0; i < left.Length; i++)
        {
            score.SetScoreTime(left[i]);
            Assert.Equal(grades[i], score.CalculateClearGrade());
        }
        Assert.Equal(36f, score.GetGradeTime(MyMap.Grade.S));
        Assert.Equal(12f, score.GetGradeTime(MyMap.Grade.B));
    }

    [Fact]
    public void AClearPaysItsGradesCoinsOnlyWhenBetterItsExpAlwaysTimesTheStageAndOfflineUpToTheCaps()
    {
        GameplayTests.LoadTables();
        G5_Score_Manager score = ST<G5_Score_Manager>.inst();
        GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Adventure;
        GlobalMyInfo.m_StageData.CurrentStage = 1;
        GlobalMyInfo.m_StageData.CurrentMapCode = 50010008;
        GlobalMyInfo.m_StageData.GetCurMap().SetGrade(MyMap.Grade.None);
        GlobalMyInfo.nLevel = 0;
        GlobalMyInfo.mExp = 0;
        GlobalMyInfo.m_nCoin = 0;
        GlobalMyInfo.m_nObtained_Offline_Coin = 0;
        GlobalMyInfo.m_nObtained_Offline_Exp = 0;

        // Stage 1 pays twice the get_ad tables: A's 40 coins and 24 exp; one level at most a game.
        score.M_eClearGrade = MyMap.Grade.A;
        GlobalMyInfo.CalcExpCoin();
        GlobalMyInfo.CheckCurMapGrade();
        Assert.Equal(80u, GlobalMyInfo.mLastObtained_Coin);
        Assert.Equal(80, GlobalMyInfo.m_nCoin);
        Assert.Equal(48, GlobalMyInfo.mExp);
        Assert.Equal(1, GlobalMyInfo.nLevel);

        // No better than the map's grade: the default 5 coins, unscaled; the exp still counts.
        score.M_eClearGrade = MyMap.Grade.B;
        GlobalMyInfo.CalcExpCoin();
        Assert.Equal(5u, GlobalMyInfo.mLastObtained_Coin);
        Assert.Equal(48 + 36, GlobalMyInfo.mExp);
        Assert.Equal(2, GlobalMyInfo.nLevel);

        // Offline, what is earned stops at 999 coins and 9999 exp.
        GlobalMyInfo.m_nObtained_Offline_Coin = 990;
        GlobalMyInfo.m_nObtained_Offline_Exp = 9990;
        score.M_eClearGrade = MyMap.Grade.S;
        GlobalMyInfo.CalcExpCoin();
        Assert.Equal(85 + 9, GlobalMyInfo.m_nCoin);
        Assert.Equal(84 + 9, GlobalMyInfo.mExp);
    }

    [Fact]
    public void AMapIsOpenWhenItIsTheStagesFirstWhenClearedOrWhenAClearedMapLinksIt()
    {
        GameplayTests.LoadTables();
        MyStage stage = new MyStage();
        List<uint> open;
        stage.GetClearMap(1, out open);
        Assert.Equal(new uint[] { 50010008 }, open.ToArray());
        // 08 links 09 and 10; 10 links 11.
        stage.GetMap(50010008).CheckAndSetGrade(MyMap.Grade.B);
        stage.GetClearMap(1, out open);
        Assert.Equal(new uint[] { 50010008, 50010009, 50010010 }, open.ToArray());
        stage.GetMap(50010010).CheckAndSetGrade(MyMap.Grade.C);
        stage.GetClearMap(1, out open);
        Assert.Equal(new uint[] { 50010008, 50010010, 50010009, 50010011 }, open.ToArray());
        // A worse grade later keeps the better one.
        stage.GetMap(50010008).CheckAndSetGrade(MyMap.Grade.C);
        Assert.Equal(MyMap.Grade.B, stage.GetMap(50010008).GetGrade());
    }

    [Fact]
    public void TheBellsBombHitsItsSquareAndTheItemsInItWhileTwoDifferentItemsSwappedStayPut()
    {
        // No line anywhere: (x + 2y) mod 4.
        int[,] grid = new int[5, 5];
        for (int y = 0; y < 5; ++y)
            for (int x = 0; x < 5; ++x)
                grid[y, x] = (x + 2 * y) % 4;

        // The bell's item (40500000) is a 3x3 bomb: the boards under it lose a hit.
        G5_Lib lib = GameplayTests.Play("test_bomb", grid);
        lib.UseBomb(2, 2, 40500000);
        Assert.Equal(9, lib.GetExplosionListCount());
        Assert.Equal(enum_G5_Board.eG5_Board_Clear, lib.m_Board[1, 1].m_eBoard);
        Assert.Equal(enum_G5_Board.eG5_Board_Normal, lib.m_Board[0, 0].m_eBoard);

        // A Lightning in the square fires too, over its row and its column.
        lib = GameplayTests.Play("test_bomb", grid);
        lib.m_Board[1, 3].m_eBlock = enum_G5_Block.eG5_Block_Lightning;
        lib.UseBomb(2, 2, 40500000);
        Assert.Equal(13, lib.GetExplosionListCount());
        Assert.Equal(enum_G5_Board.eG5_Board_Clear, lib.m_Board[1, 0].m_eBoard);
        Assert.Equal(enum_G5_Board.eG5_Board_Clear, lib.m_Board[4, 3].m_eBoard);

        // Two different items swapped make no line and are refused; both can still fire.
        lib = GameplayTests.Play("test_bomb", grid);
        lib.m_Board[2, 1].m_eBlock = enum_G5_Block.eG5_Block_Lightning;
        lib.m_Board[2, 2].m_eBlock = enum_G5_Block.eG5_Block_Ice;
        Assert.Equal(enum_G5_Swap_Code.eG5_Swap_Fail, lib.CheckBoardSwap(2, 1, enum_G5_Move_Direction.eG5_Move_Direction_Right));
        Assert.Equal(enum_G5_Block.eG5_Block_Lightning, lib.m_Board[2, 1].m_eBlock);
        Assert.True(lib.m_Board[2, 1].m_bItemUsable && lib.m_Board[2, 2].m_bItemUsable);
        Assert.True(lib.UseItem(2, 1, enum_G5_Block.eG5_Block_Lightning, false));
    }
}
