using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static Session;
using Lobby = G5_OneLobby.E_LOBBY_TYPE;

// Two-player mode. The job: members 1 and 2, each a Player of its own against one server
// stand-in (Session's harness), meet in a friend room by an invite, then race a random match to its
// result; back in the room, the server refuses the loser's ready without the bet, and the lobby another
// random match. Then the rules it rests on. It runs with the session tests, one class after another (a
// loaded machine misses the game's 1.5-second connect wait).
[Collection("Session")]
public class MultiTests
{
    [Fact]
    public void AFriendRoomByInviteThenARandomRaceWonAndTheLoserRefusedAnotherBet()
    {
        using (ServerProcess server = new ServerProcess())
        {
            Signal[] signals = { new Signal(), new Signal(), new Signal(), new Signal(), new Signal(), new Signal(), new Signal(), new Signal() };
            string two = null;
            Thread thread = new Thread(delegate() { two = InDomain(MemberTwo, "data", TempDir(), "server", server, "signals", signals); });
            thread.Start();
            string one = InDomain(MemberOne, "data", TempDir(), "server", server, "signals", signals);
            thread.Join();

            Assert.DoesNotContain("timed out", one + two);
            // The friend room: the invite, and each on the waiting screen with the other.
            Assert.Contains("\"PC_1 invites you to a two-player match. | Join now?\"", two);
            Assert.Contains("G5_multi_randomM_ui_txt_userName1 (240, 160) \"PC_2\"", one);
            Assert.Contains("G5_multi_randomM_ui_txt_userName1 (240, 160) \"PC_1\"", two);
            // Leaving: the one left behind sees the empty slot.
            Assert.Contains("G5_multi_randomM_ui_txt_userName1 (240, 160) \"\"", two);
            // The random room, hard by the shop's arrow: the opponent's level and streak; ready, then cancelled.
            Assert.Contains("G5_multi_randomM_ui_txtImg_mapLvBack (240, 160) sprite frame 1", two);
            Assert.Contains("G5_multi_randomM_ui_txt_lv (240, 160) \"Lv.1\"", two);
            Assert.Contains("G5_multi_randomM_ui_win1 (240, 160) \"0 wins in a row\"", two);
            Assert.Contains("ready True\nready False\n", one);
            // The race: member 1 clears its boards; its bet comes back with the loser's, by the server.
            Assert.Contains("G5_multiClear_ui_txt_coin (240, 160) \"x20\"", one);
            Assert.Contains("G5_multiClear_ui_win0 (240, 160) \"1 wins in a row\"", one);
            Assert.Contains("won True coin 50 streak 1\n", one);
            Assert.Contains("won False coin 10 streak 0\n", two);
            // Back in the room, the winner ready: the loser's ready is refused, and no coin moves on the server.
            Assert.Contains("Two-player | The match could not start.\"", two);
            Assert.Contains("server coin 10\n", two);
            Assert.Contains("server coin 50\n", one);
            Assert.Contains("\"Two-player | You do not have enough coins for the bet.\"", two);
            Assert.True(server.Printed("EVENT_LEAVE_USER"));
        }
    }

    static Signal Step(int i)
    {
        return ((Signal[])AppDomain.CurrentDomain.GetData("signals"))[i];
    }

    // A new member logs in and closes the first guide (the emblems are looked at then: a friend who
    // plays brings emblem 16); the main screen shows the two-player button when it opens again.
    static object[] LogIn(string key, Action loggedIn)
    {
        return new object[] { key, On(Lobby.SELECT_ADDRESS), loggedIn, "click G5_address_ui_bt_cancel", On(Lobby.MAIN),
            "click G5_guide_ui_bt_next", "click G5_guide_ui_bt_end", "click G5_common_ui_bt_sub", "click G5_main_ui_bt_sub_setting",
            On(Lobby.OPTION), "key Escape", On(Lobby.MAIN) };
    }

    // The opponent the room's user list named.
    static Func<bool> Opponent(string name)
    {
        return () => MultiEnemyList.Get() != null && MultiEnemyList.Get().User.NickName == name;
    }

    // The coins the server holds, asked by the game's own request, whose answer sets them.
    static void AskServerCoins()
    {
        GlobalMyInfo.m_nCoin = -1;
        ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();
    }

    static string Result()
    {
        return "won " + GlobalMyInfo.m_IsMultiWin + " coin " + GlobalMyInfo.m_nCoin + " streak " + GlobalMyInfo.m_Straight_Win_Count_Current;
    }

    // Member 2 joins first, so that member 1 finds it among the friends who play.
    static void MemberTwo()
    {
        // The other logs in while this one waits for it at the region screen: the lobbies' photo
        // downloads hold the threads that the connect wait needs.
        Play(Options(), Concat(LogIn("key F2", delegate { Step(0).Set(); Step(4).Wait(); }), "click G5_main_ui_bt_multi", On(Lobby.MULTI_LOBBY),
            Until(() => GlobalPopup.GetCount() > 0), "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_ok",
            On(Lobby.MULTI_FRIEND), Opponent("PC_1"), "show G5_multi_randomM_ui_txt_userName", new Action(Step(1).Wait), "wait 0.5",
            "show G5_multi_randomM_ui_txt_userName1", "click G5_multi_randomM_ui_bt_prevScene", On(Lobby.MULTI_LOBBY),
            new Action(Step(2).Set), new Action(Step(3).Wait), "click G5_multi_gamechoice_ui_bt_random",
            "click G5_multi_ui_bt_right", "click G5_multi_randomM_ui_bt_mapLv1", On(Lobby.MULTI_RANDOM), Opponent("PC_1"),
            "show G5_multi_randomM_ui_txtImg_mapLvBack", "show G5_multi_randomM_ui_txt_lv", "show G5_multi_randomM_ui_win1",
            new Action(Step(5).Wait), "click G5_multi_randomM_ui_bt_ready0", On(Lobby.RESULT_MULTI), Until(() => GlobalMyInfo.m_nCoin < 30),
            Note(Result), "key Escape", On(Lobby.MULTI_RANDOM), Until(() => GlobalPopup.GetCount() > 0), "click G5_sistemPopup_ui_bt_end",
            Until(() => GlobalPopup.GetCount() == 0), new Action(Step(6).Wait), "click G5_multi_randomM_ui_bt_ready0",
            Until(() => GlobalPopup.GetCount() > 0), "show G5_sistemPopup_txt", new Action(AskServerCoins), Until(() => GlobalMyInfo.m_nCoin >= 0),
            Note(() => "server coin " + GlobalMyInfo.m_nCoin), new Action(Step(7).Set), "click G5_sistemPopup_ui_bt_end",
            "click G5_multi_randomM_ui_bt_prevScene", On(Lobby.MULTI_LOBBY), "click G5_multi_gamechoice_ui_bt_random", "show G5_sistemPopup_txt"));
    }

    static void MemberOne()
    {
        Step(0).Wait();
        Play(Options(), Concat(LogIn("key F1", Step(4).Set), "click G5_main_ui_bt_multi", On(Lobby.MULTI_LOBBY),
            "click G5_multi_gamechoice_ui_bt_friend", "click G5_multi_randomM_ui_bt_mapLv0", On(Lobby.MULTI_FRIEND),
            "click G5_multi_randomM_ui_bt_userPhotoBack1", "click 2", Opponent("PC_2"), "show G5_multi_randomM_ui_txt_userName",
            "click G5_multi_randomM_ui_bt_prevScene", On(Lobby.MULTI_LOBBY), new Action(Step(1).Set), new Action(Step(2).Wait),
            "click G5_multi_gamechoice_ui_bt_random", "click G5_multi_ui_bt_right", "click G5_multi_randomM_ui_bt_mapLv1", On(Lobby.MULTI_RANDOM),
            new Action(Step(3).Set), Opponent("PC_2"), "click G5_multi_randomM_ui_bt_ready0", Until(() => G5_OneLobby.inst.IsReadyState()),
            Note(() => "ready True"), "click G5_multi_randomM_ui_bt_ready1", Until(() => !G5_OneLobby.inst.IsReadyState()),
            Note(() => "ready False"), "click G5_multi_randomM_ui_bt_ready0", new Action(Step(5).Set), On(Lobby.GAME),
            Until(() => GameStateMgr.State == GameStateMgr.eState.Play), "key F2", On(Lobby.RESULT_MULTI),
            Until(() => GlobalMyInfo.m_nCoin > 30), Note(Result), "show G5_multiClear_ui_txt_coin", "show G5_multiClear_ui_win0", "key Escape",
            On(Lobby.MULTI_RANDOM), Until(() => GlobalPopup.GetCount() > 0), "click G5_sistemPopup_ui_bt_end",
            "click G5_multi_randomM_ui_bt_ready0", Until(() => G5_OneLobby.inst.IsReadyState()), new Action(Step(6).Set),
            new Action(Step(7).Wait), new Action(AskServerCoins), Until(() => GlobalMyInfo.m_nCoin >= 0),
            Note(() => "server coin " + GlobalMyInfo.m_nCoin)));
    }

    // The rules, each in a domain of its own, with the game server a listener here (PacketLoopbackTest's
    // wire format): the board grid that each board change sends, and the race's end by EVENT_GAME_END.
    [Fact]
    public void TheBoardSentIsEightRowsOfTenWithOnlyTheBoardsLeftToClearAsOnesThenTheCounts()
    {
        string[] sent = InDomain(SendBoard).Split('\n');
        Assert.Equal("1111111111 1111111111 0111111101 1111111111 1111111111 1111111111 1111111111 0000000000", sent[0]);
        // The most combos, then the mixes, then the hints used.
        Assert.Equal("7 1 2", sent[1]);
    }

    static void SendBoard()
    {
        // A map of 7 rows of 10 in the 8 by 10 grid; on row 2, a board cleared and a cell without one.
        int[,] colours = new int[7, 10];
        for (int y = 0; y < 7; ++y)
            for (int x = 0; x < 10; ++x)
                colours[y, x] = (x + 2 * y) % 4;
        G5_Lib lib = GameplayTests.Play("test_race", colours);
        lib.m_Board[2, 0].m_eBoard = enum_G5_Board.eG5_Board_Clear;
        lib.m_Board[2, 8].m_eBoard = enum_G5_Board.eG5_Board_None;
        G5_OneLobby lobby = new GameObject().AddComponent<G5_OneLobby>();
        lobby.mCurLobby = Lobby.GAME;
        lobby.m_GameMain = new G5_PlayScene();
        lobby.m_GameMain.m_MaxComboCount = 7;
        lobby.m_GameMain.m_UsedHintCount = 2;
        lobby.m_GameMain.m_UsedMixCount = 1;
        OnGameServer(delegate(NetworkStream stream)
        {
            lobby.SendREQ_GAME_INFO_Current();
            byte[] packet = new byte[8 + 83];
            for (int n = 0; n < packet.Length; )
                n += stream.Read(packet, n, packet.Length - n);
            string grid = "";
            for (int i = 0; i < 80; ++i)
                grid += (i > 0 && i % 10 == 0 ? " " : "") + packet[8 + i];
            Note(grid);
            Note(packet[88] + " " + packet[89] + " " + packet[90]);
        });
    }

    [Fact]
    public void TheRacesEndTellsWhoWonByMyUidAndALossCountsOnlyOutsideAFriendMatch()
    {
        Assert.Equal("won True streak 3 bonus x25 wins 1 losses 0 enemy won False left 0/12\n" +
            "won False streak 0 bonus x00 wins 1 losses 1 enemy won True left 4/0\n" +
            "won False streak 0 bonus x00 wins 1 losses 1 enemy won True left 4/0\n", InDomain(EndRaces));
    }

    static void EndRaces()
    {
        GlobalMyInfo.m_UID = 7;
        OnGameServer(delegate(NetworkStream stream)
        {
            // The opponent's record first: the records go by Uid, not by place.
            EndRace(stream, new uint[] { 8, 0, 0, 0, 12 }, new uint[] { 7, 20, 5, 3, 0 });
            EndRace(stream, new uint[] { 7, 0, 0, 0, 4 }, new uint[] { 8, 20, 0, 0, 0 });
            GlobalMyInfo.m_IsFightToFriend = true;
            EndRace(stream, new uint[] { 7, 0, 0, 0, 4 }, new uint[] { 8, 20, 0, 0, 0 });
        });
    }

    // EVENT_GAME_END with two records (Uid, win coin, streak coin, streak, remaining blocks; a win
    // where there is a win coin), as the play scene receives it.
    static void EndRace(NetworkStream stream, params uint[][] records)
    {
        byte[] end = PacketLoopbackTest.Frame(0xE017, 20144, PacketLoopbackTest.Body(w =>
        {
            foreach (uint[] r in records)
            {
                w.Write(r[0]); w.Write(r[1]); w.Write(r[2]); w.Write(r[3]);
                w.Write((byte)0); w.Write((byte)(r[1] > 0 ? 1 : 0)); w.Write(0u); w.Write(0u); w.Write(r[4]);
            }
            w.Write((byte)2);
        }));
        stream.Write(end, 0, end.Length);
        PACKET packet = PacketLoopbackTest.Receive(ST<G5_NetMgr>.inst().m_pGameServer);
        new Race().NetworkUpdate(ref packet);
        Note(string.Format("won {0} streak {1} bonus x{2:00} wins {3} losses {4} enemy won {5} left {6}/{7}", GlobalMyInfo.m_IsMultiWin,
            GlobalMyInfo.m_Straight_Win_Count_Current, GlobalMyInfo.m_WinBonusCoin + GlobalMyInfo.m_Straight_Win_BonusCoin,
            GlobalMyInfo.m_nWinCount, GlobalMyInfo.m_nLostCount, GlobalMyInfo.m_IsMultiWin_Enemy,
            GlobalMyInfo.m_CountOfRemainBlock[0], GlobalMyInfo.m_CountOfRemainBlock[1]));
    }

    // The play scene as Start2 leaves it for the network: with its command list.
    sealed class Race : G5_PlayScene
    {
        public Race()
        {
            m_pCommandList = new CommandList();
            m_pCommandList.Initialize();
        }
    }

    // The game server link (G5_NetMgr's) connected to a listener here, whose side the test takes.
    static void OnGameServer(Action<NetworkStream> test)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ST<Util>.inst().IsLogToFile = false;
        NetServer link = ST<G5_NetMgr>.inst().m_pGameServer = new NetServer();
        link.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false, 0);
        TcpClient server = listener.AcceptTcpClient();
        server.ReceiveTimeout = 5000;
        test(server.GetStream());
        server.Close();
        link.Disconnect();
        listener.Stop();
    }

    static object[] Concat(object[] first, params object[] more)
    {
        object[] all = new object[first.Length + more.Length];
        first.CopyTo(all, 0);
        more.CopyTo(all, first.Length);
        return all;
    }
}
