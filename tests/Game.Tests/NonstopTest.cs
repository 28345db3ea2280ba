using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Session;
using Lobby = G5_OneLobby.E_LOBBY_TYPE;

// The nonstop ("dungeon") mode. The job runs through the Player against the server stand-in,
// each in an application domain of its own; the rules it rests on run on the game's tables here.
public class NonstopTest
{
    [Fact]
    public void MemberOneOpensNonstopNamesThePrincessRunsAndSetsABest()
    {
        AppDomain server = AppDomain.CreateDomain("server", null, AppDomain.CurrentDomain.SetupInformation);
        AppDomain player = AppDomain.CreateDomain("player", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            server.DoCallBack(GameServerLoginTest.StartServer);
            player.SetData("port", server.GetData("port"));
            player.DoCallBack(Play);
            string[] shows = ((string)player.GetData("output")).Split(new string[] { "show:" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(8, shows.Length);
            // Level 3 from two adventure maps brings emblem 8, which opens the mode.
            Assert.Contains("\"Reach level 3. | Opens Nonstop mode.", shows[0]);
            Assert.Contains("G5_dunStart_ui_txt_best (240, 160) \"Best 0m\"", shows[1]);
            Assert.DoesNotContain("G5_dunStart_ui_bt_start", shows[1]);
            Assert.Contains("\"Princess name | Please enter a name of 1 to 6 letters without spaces.\"", shows[2]);
            Assert.Contains("\"Princess name | The name can be 6 letters at most.\"", shows[3]);
            Assert.Contains("G5_non_story_ui_txt_name (240, 160) \"Lia\"", shows[4]);
            // Two boards (the second one cleared with the editor's F2), the bell's item on each: the
            // distance, its coins (1 a metre) and exp (2 a metre to 50m) by the get_dg tables on top of
            // the two adventure clears, a new best that the server ranks.
            int meter = int.Parse(AdventureTest.Between(shows[5], "G5_dunClear_ui_txt_score (240, 160) \"", "m\""));
            Assert.InRange(meter, 8, 49);
            Assert.Contains("G5_dunClear_ui_txt_coin (240, 160) \"x" + meter.ToString("00") + "\"", shows[5]);
            int adventureExp = int.Parse(AdventureTest.Between(shows[5], "G5_dunClear_ui_txt_grade (240, 160) \"", " / ")) - 2 * meter;
            Assert.True(adventureExp % 6 == 0 && 24 <= adventureExp && adventureExp <= 60, "exp before the run: " + adventureExp);
            Assert.Contains("G5_dunClear_ui_txt_old (240, 160) \"" + meter + "m\"", shows[5]);
            Assert.Contains("G5_dunStart_ui_txt_ran_userScore0 (240, 160) \"" + meter + "m\"", shows[6]);
            Assert.Contains("G5_dunStart_ui_txt_best (240, 160) \"Best " + meter + "m\"", shows[6]);
            Assert.Contains("G5_dunStart_ui_txt_princessName (240, 160) \"Princess Lia\"", shows[6]);
            // Leaving from the pause ends a run of 0m, which keeps the best.
            Assert.Contains("G5_dunClear_ui_txt_now (240, 160) \"0m\"", shows[7]);
            Assert.Contains("G5_dunClear_ui_txt_old (240, 160) \"" + meter + "m\"", shows[7]);
        }
        finally
        {
            AppDomain.Unload(player);
            AppDomain.Unload(server);
        }
    }

    static void Play()
    {
        // The login waits for its screen (its time varies with the machine).
        List<object> commands = new List<object> { "key F1", On(Lobby.SELECT_ADDRESS), "click G5_address_ui_bt_cancel", "wait 2",
            "click G5_guide_ui_bt_next", "click G5_main_ui_bt_adv", "wait 1", "click G5_guide_ui_bt_end" };
        for (int i = 0; i < 7; i++) commands.AddRange(new string[] { "click G5_ad_story_ui_bt_next0", "wait 0.3" });
        commands.AddRange(new string[] { "wait 1", "click G5_adv_stageselect_ui_bt_map00", "wait 2", "click Map_50110000",
            "wait 4", "key F2", "wait 6", "click G5_sistemPopup_ui_bt_end", "wait 1", "click G5_advClear_ui_bt_rePlay",
            "wait 4", "key F2", "wait 6", "click G5_sistemPopup_ui_bt_end", "wait 2", "show G5_advClear_ui_emblumTxt",
            "click G5_advClear_ui_dia_emblum", "wait 1", "click G5_sistemPopup_ui_bt_ok", "wait 2",
            "click G5_main_ui_bt_dun", "wait 3", "show G5_dunStart_ui",
            "click G5_dunStart_ui_bt_ok", "wait 1", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
            "text Rapunzelia", "wait 0.5", "click G5_dunStart_ui_bt_ok", "wait 1", "show G5_sistemPopup_txt",
            "click G5_sistemPopup_ui_bt_end", "text Lia", "wait 0.5", "click G5_dunStart_ui_bt_ok", "wait 3", "show G5_non_story" });
        for (int i = 0; i < 5; i++) commands.AddRange(new string[] { "click G5_non_story_ui_bt_next0", "wait 0.3" });
        // The bell's item goes on the first goal board (row 0, column 1); F2 and T are the editor's keys
        // that clear a board and cut the time to 5 seconds.
        commands.AddRange(new string[] { "wait 3", "click G5_dunStart_ui_bt_start", "wait 5",
            "click G5_play_ui_bt_minimap_item0", "wait 0.5", "tap 326 280", "wait 3", "click G5_play_guide_ui_bt_exit",
            "key F2", "wait 4", "click G5_play_ui_bt_minimap_item0", "wait 0.5", "tap 326 280", "wait 3",
            "key T", "wait 9", "click G5_sistemPopup_ui_bt_end", "wait 5", "show G5_dunClear_ui_txt",
            "click G5_dunClear_ui_bt_rePlay", "wait 3", "show G5_dunStart_ui_txt",
            "click G5_dunStart_ui_bt_start", "wait 6", "click G5_play_ui_bt_paused", "wait 1", "click G5_play_ui_bt_exit",
            "wait 4", "show G5_dunClear_ui_txt" });
        AdventureTest.Run(commands);
    }

    [Fact]
    public void TheNextMapIsDrawnAmongTheOthersWhoseGradeRangeHoldsTheStage()
    {
        GameplayTests.LoadTables();
        EngineHost.SeedRandom(8);
        GlobalMyInfo.CurrentMapCode = 51010000;
        Assert.Equal(new uint[] { 51010001, 51010002 }, Draws(2));
        Assert.Equal(new uint[] { 51010003, 51010004, 51010005 }, Draws(25));
        // The map being played is left out: stage 41 is in 05's range too.
        GlobalMyInfo.CurrentMapCode = 51010005;
        Assert.Equal(new uint[] { 51010006, 51010007 }, Draws(41));
    }

    static uint[] Draws(int stage)
    {
        SortedSet<uint> drawn = new SortedSet<uint>();
        for (int i = 0; i < 40; i++) drawn.Add(DataManager.GetNextMapCode_ByStage_DG(stage));
        return new List<uint>(drawn).ToArray();
    }

    [Theory]
    // Coins: 1 a metre to 100m, 2 to 300m, then 3; exp: 2 a metre to 50m, 3 to 100m, 4 to 200m, then 5.
    [InlineData(40, 40, 80)]
    [InlineData(150, 200, 450)]
    [InlineData(350, 650, 1400)]
    public void TheDistanceGivesCoinsAndExpByTheTiersOfTheTables(int meter, int coin, int exp)
    {
        GameplayTests.LoadTables();
        GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Nonstop;
        GlobalMyInfo.nLevel = 1;
        GlobalMyInfo.mExp = 10;
        GlobalMyInfo.m_nCoin = 0;
        GlobalMyInfo.m_nObtained_Offline_Coin = 0;
        GlobalMyInfo.m_nObtained_Offline_Exp = 0;
        G5_BlockMgr.m_GameLib.m_ClearMeter_DG = meter;

        GlobalMyInfo.CalcExpCoin();

        Assert.Equal((uint)coin, GlobalMyInfo.mLastObtained_Coin);
        Assert.Equal(coin, GlobalMyInfo.m_nCoin);
        Assert.Equal(10 + exp, GlobalMyInfo.mExp);
        // One level at most a game: level 2 is at 40 exp.
        Assert.Equal(2, GlobalMyInfo.nLevel);
    }
}
