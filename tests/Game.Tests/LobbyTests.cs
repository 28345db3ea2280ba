using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// The main lobby and its side screens, as a user runs them from the Player against the
// server stand-in: member 1 logs in with F1 and goes through every screen in one session, then starts
// again on the same save folder. Members 2 to 5 log in first, so that a rank list has a second page,
// and the second start finds them among the friends.
// Server and sessions each run in an application domain of their own (the game keeps its state in
// statics). Each test reads its screen's part of the session. The sessions run one class after another
// with the other session tests: the game waits 1.5 seconds for a connection, which a loaded machine misses.
[Collection("Session")]
public class LobbyTests : IClassFixture<LobbyTests.Sessions>
{
    // The test's own hand in a session, clicked like a button: the store's answer for a paid card
    // (the billing stand-in answers unpaid), the hour a test cannot wait for, a purse nearly full,
    // and the mark between the screens' parts.
    class Hand : MonoBehaviour
    {
        internal static TextWriter output;
        void PaidCashCard() { G5_OneLobby.inst.OnItemBuyIOS("Purchased 40000010"); }
        void PaidCoinCard() { G5_OneLobby.inst.OnItemBuyIOS("Purchased 40000006"); }
        void HourPassed() { GlobalMyInfo.mDartThrow_PassedTimeSec = 3600; }
        void CoinNearlyFull() { GlobalMyInfo.m_nCoin = 999900; }
        void Darts() { output.WriteLine("darts " + GlobalMyInfo.mDartCount); }
        void Part() { output.WriteLine("-- part"); }
    }

    public class Sessions : IDisposable
    {
        readonly AppDomain server = AppDomain.CreateDomain("server", null, AppDomain.CurrentDomain.SetupInformation);
        readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly string[] First;
        public readonly string Again, Log;

        public Sessions()
        {
            server.DoCallBack(GameServerLoginTest.StartServer);
            // Two at a time, once member 1 has started, while member 1 goes through the screens before
            // the rankings.
            Thread[] others = new Thread[2];
            for (int i = 0; i < others.Length; i++)
            {
                int first = 2 + 2 * i;
                others[i] = new Thread(delegate()
                {
                    string log;
                    Thread.Sleep(6000);
                    for (int member = first; member < first + 2; member++)
                        Run(Path.Combine(data, "F" + member), out log, "key F" + member, "wait 5", "click G5_address_ui_bt_cancel", "wait 0.5");
                });
                others[i].Start();
            }
            First = Run(data, out Log, FirstSession).Split(new string[] { "-- part" }, StringSplitOptions.None);
            foreach (Thread t in others)
                t.Join();
            string again;
            Again = Run(data, out again, "wait 4", "click G5_roulette_ui_bt_end", "wait 0.3", "click G5_common_ui_bt_sub",
                "click G5_main_ui_bt_sub_setting", "wait 1.2", "show G5_option_ui_bt", "click G5_option_ui_bt_prevScene",
                "click G5_common_ui_bt_sub", "click G5_main_ui_bt_sub_rank", "wait 1.2", "click G5_rank_ui_bt_friend",
                "show G5_rank_ui_", "click G5_rank_ui_bt_right", "show G5_rank_ui_", "click G5_rank_ui_bt_left", "show G5_rank_ui_");
        }

        public void Dispose()
        {
            AppDomain.Unload(server);
            Directory.Delete(data, true);
        }

        // A session of the Player on that save folder: what it answered, and the game's console output.
        string Run(string folder, out string log, params string[] commands)
        {
            AppDomain domain = AppDomain.CreateDomain("player", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("options", new string[] { "--server", "127.0.0.1:" + server.GetData("port"), "--data", folder });
                domain.SetData("commands", string.Join("\n", commands));
                domain.DoCallBack(Play);
                log = (string)domain.GetData("log");
                return (string)domain.GetData("output");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    static void Play()
    {
        AppDomain domain = AppDomain.CurrentDomain;
        Player.Configure((string[])domain.GetData("options"));
        StringWriter output = new StringWriter(), log = new StringWriter();
        Console.SetOut(log);
        GameObject hand = new GameObject();
        hand.name = "hand";
        hand.AddComponent<Hand>();
        Hand.output = output;
        foreach (string name in new string[] { "PaidCashCard", "PaidCoinCard", "HourPassed", "CoinNearlyFull", "Darts", "Part" })
        {
            GameObject button = new GameObject();
            button.name = name;
            button.transform.parent = hand.transform;
        }
        UnityEngine.Object.DontDestroyOnLoad(hand);
        new Player(output).Run(new StringReader((string)domain.GetData("commands")));
        domain.SetData("output", output.ToString());
        domain.SetData("log", log.ToString());
    }

    static readonly string[] FirstSession = {
        // 0: a new member picks a region; the main lobby, its HUD, menu, marks and new emblems.
        "key F1", "wait 4", "show G5_address_ui_bt",
        "click G5_address_ui_bt_date0", "click G5_adress_ui_bt_list(Clone)", "wait 0.1", "show G5_address_ui_bt",
        "click G5_address_ui_bt_date1", "click G5_adress_ui_bt_list(Clone)#2", "wait 0.1",
        "click G5_address_ui_bt_date2", "click G5_adress_ui_bt_list(Clone)", "wait 0.1", "show G5_address_ui_bt",
        "click G5_address_ui_bt_date0", "click G5_adress_ui_bt_list(Clone)#2", "wait 0.1", "show G5_address_ui_bt",
        "click G5_address_ui_bt_date1", "click G5_adress_ui_bt_list(Clone)", "wait 0.1",
        "click G5_address_ui_bt_date2", "click G5_adress_ui_bt_list(Clone)", "wait 0.1",
        "click G5_address_ui_bt_ok", "wait 0.4", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end", "wait 1",
        "show G5_grademoney_ui",
        "click G5_guide_ui_bt_next", "click G5_guide_ui_bt_end", "wait 0.1", "show G5_joy_ui",
        "click G5_emblem_ui_bt_end", "show G5_joy_ui_emblumTxt0", "click G5_emblem_ui_bt_end", "show G5_joy_ui_emblumTxt0",
        "click G5_emblem_ui_bt_end", "show G5_joy_ui",
        "click G5_main_ui_bt_dun_dis", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
        "show G5_main_ui_bt_sub", "click G5_common_ui_bt_sub", "show G5_main_ui_bt_sub",
        // 1: the emblem album.
        "click Part", "click G5_main_ui_bt_sub_emb", "wait 1.2", "click G5_emblem_ui_bt_up", "show G5_emblem_ui_sta_page_num",
        "click emblum_0_0(Clone)", "show G5_emblem_ui_txt_data", "click G5_emblem_ui_img_popup",
        "click emblum_null(Clone)#5", "show G5_emblem_ui_txt_data", "click G5_emblem_ui_img_popup",
        "click G5_emblem_ui_bt_down", "click G5_emblem_ui_bt_down", "show G5_emblem_ui_sta_page_num",
        "click emblum_null(Clone)", "show G5_emblem_ui_txt_data", "click G5_emblem_ui_img_popup",
        "click G5_emblem_ui_bt_down", "click G5_emblem_ui_bt_down", "show G5_emblem_ui_sta_page_num",
        "key Escape", "click G5_common_ui_bt_sub", "show G5_main_ui_bt_sub_emb",
        // 2: the help pages.
        "click Part", "click G5_main_ui_bt_sub_guide", "wait 1.2", "show G5_guide_ui_",
        "click G5_guide_ui_bt_down", "show G5_guide_ui_", "click G5_guide_ui_bt_down", "show G5_guide_ui_",
        "click G5_guide_ui_bt_up", "click G5_guide_ui_bt_up", "click G5_guide_ui_bt_up", "show G5_guide_ui_",
        "key Escape", "show G5_guide", "show G5_main_ui_bt_adv",
        // 3: the options, more games, the Facebook page, the region changed after a cancelled change.
        "click Part", "click G5_common_ui_bt_sub", "click G5_main_ui_bt_sub_setting", "wait 1.2",
        "click G5_option_ui_bt_sound0", "click G5_option_ui_bt_rull0", "show G5_option_ui_bt",
        "click G5_option_ui_bt_moreGame", "wait 0.4", "click G5_option_ui_bt_likeFacebook", "show G5_option_ui_txt_address",
        "click G5_option_ui_bt_address", "click G5_address_ui_bt_date0", "click G5_adress_ui_bt_list(Clone)",
        "click G5_address_ui_bt_cancel", "show G5_option_ui_txt_address",
        "click G5_option_ui_bt_address", "click G5_address_ui_bt_date2", "click G5_adress_ui_bt_list(Clone)#2", "wait 0.1",
        "click G5_address_ui_bt_ok", "wait 0.4", "click G5_sistemPopup_ui_bt_end", "show G5_option_ui_txt_address",
        "click G5_option_ui_bt_prevScene",
        // 4: the dart: a throw and its prize shared with a friend from a list of 31 (the debug key F's), which
        // shows 20 and a Next row, no dart left, no diamonds, the hour.
        "click Part", "click G5_grademoney_ui_bt_dart", "wait 1.2", "show G5_roulette_ui_bt_start",
        "click G5_roulette_ui_bt_start", "click G5_roulette_ui_bt_stop", "wait 3.8", "show G5_rouletteGet_ui_txt_0", "key F",
        "click G5_rouletteGet_ui_bt_share", "show G5_friend_ui_txt_name", "click G5_friend_ui_bt_1(Clone)",
        "show G5_friend_ui_txt_name", "click 1", "wait 0.4", "show G5_sistemPopup_txt",
        "click G5_sistemPopup_ui_bt_end", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end", "click G5_rouletteGet_ui_bt_end",
        "show G5_roulette_ui_bt_start", "show G5_roulette_ui_txt_limit",
        "click G5_roulette_ui_bt_buy", "show G5_rouletteBuy_ui_txt", "click G5_rouletteBuy_ui_bt_buy", "show G5_sistemPopup_txt",
        "click G5_sistemPopup_ui_bt_end", "click G5_rouletteBuy_ui_bt_end",
        "click HourPassed", "wait 1.6", "show G5_roulette_ui_txt_limit", "click Darts",
        "click G5_roulette_ui_bt_end", "click HourPassed", "wait 1.6", "click Darts",
        // 5: the coin shop: the cards, a purchase left unpaid, then paid by the test, and a card for a friend.
        "click Part", "click G5_grademoney_ui_bt_coinShop", "wait 1.2", "show G5_coin_ui_txt_cupon",
        "click itemshop_40000010(Clone)", "show G5_coin_txt_data", "click G5_coin_ui_bt_buy", "wait 0.4", "show G5_sistemPopup_txt",
        "click PaidCashCard", "wait 0.4", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
        "click itemshop_40000006(Clone)", "click G5_coin_ui_bt_buy", "wait 0.4", "click PaidCoinCard", "wait 2",
        "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end", "wait 0.1",
        "click itemshop_40000006(Clone)", "click G5_coin_ui_bt_gift", "click 1", "wait 0.4", "click PaidCoinCard", "wait 0.4",
        "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
        "click G5_coin_ui_bt_prevScene", "wait 0.4", "show G5_grademoney_ui_txt",
        // 6: the gift box: the coin card received, the dart prize deleted, no new gift left.
        "click Part", "click G5_common_ui_bt_sub", "show G5_main_ui_bt_sub_gift_alram", "click G5_main_ui_bt_sub_gift", "wait 1.2",
        "show G5_gift_ui_txt_itemName", "click G5_gift_ui_sta_item1", "show G5_giftPopup_ui_txt_data",
        "click G5_giftPopup_ui_bt_recive", "wait 0.4", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
        "click G5_gift_ui_sta_item0", "click G5_giftPopup_ui_bt_del", "wait 0.4", "show G5_gift_ui_txt_itemName0",
        "click G5_gift_ui_bt_up", "show G5_gift_ui_sta_page_num",
        "click G5_gift_ui_bt_prevScene", "wait 0.4", "show G5_grademoney_ui_txt", "show G5_main_ui_bt_sub_gift_alram",
        // 7: the rankings: mine by region, a region's list and its pages, the two-player streak.
        "click Part", "click G5_common_ui_bt_sub", "click G5_main_ui_bt_sub_rank", "wait 1.2", "show G5_rank_ui_",
        "click G5_rank_ui_bt_detail0", "wait 0.4", "show G5_rank_ui_", "click G5_rank_ui_bt_right", "show G5_rank_ui_",
        "click G5_rank_ui_bt_left", "show G5_rank_ui_bt_left", "click G5_rank_ui_bt_title", "wait 0.4", "show G5_rank_ui_txt",
        "key Escape",
        // 8: darts bought with the diamonds, then the shop's check of a nearly full purse.
        "click Part", "click G5_grademoney_ui_bt_dart", "wait 1.2", "click G5_roulette_ui_bt_buy",
        "click G5_rouletteBuy_ui_bt_buy", "wait 0.4", "show G5_roulette_ui_txt_cash", "show G5_roulette_ui_bt_start",
        "click G5_roulette_ui_bt_end", "click G5_grademoney_ui_bt_coinShop", "wait 1.2", "click CoinNearlyFull",
        "click itemshop_40000006(Clone)", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_no", "show G5_coin_txt_data",
        "click itemshop_40000010(Clone)", "show G5_coin_txt_data" };

    readonly Sessions sessions;

    public LobbyTests(Sessions sessions) { this.sessions = sessions; }

    // The first session's part shows these lines, in this order.
    void Shows(int part, params string[] lines)
    {
        string text = sessions.First[part];
        int at = 0;
        foreach (string line in lines)
        {
            int found = text.IndexOf(line, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "part " + part + " lacks, after what came before: " + line + "\n" + text);
            at = found + line.Length;
        }
    }

    // The text the part shows last for the object of that name.
    static string Text(string part, string name)
    {
        MatchCollection m = Regex.Matches(part, Regex.Escape(name) + @" \(\d+, \d+\) ""([^""]*)""");
        return m.Count > 0 ? m[m.Count - 1].Groups[1].Value : null;
    }

    [Fact]
    public void MainLobbyShowsTheHudTheNewEmblemsOneByOneTheLockedModeAndTheMenuWithItsMarks()
    {
        Shows(0, "G5_grademoney_ui_txt_cash (240, 160) \"0\"", "G5_grademoney_ui_txt_coin (240, 160) \"30\"",
            "G5_grademoney_ui_txt_lv (240, 160) \"Lv.1\"", "G5_grademoney_ui_dartTime (240, 160) \"READY\"",
            "G5_joy_ui_dia_emblum (240, 160) button", "\"Beginner\"", "\"Friendship Card\"", "\"Regular\"",
            "Nonstop mode opens with the Endless Road emblem.");
        string[] menu = sessions.First[0].Split(new string[] { "show:" }, StringSplitOptions.None);
        Assert.DoesNotContain("G5_joy_ui_dia_emblum", menu[menu.Length - 4]);
        // Closed, the menu shows only the mark of the new emblems; open, its shortcuts beside it.
        Assert.Equal("\n  G5_main_ui_bt_sub_emb_alram (240, 160) sprite\n", menu[menu.Length - 2].Replace("\r", ""));
        Assert.Contains("G5_main_ui_bt_sub_rank (240, 160) button", menu[menu.Length - 1]);
        Assert.DoesNotContain("_joy_alram", menu[menu.Length - 1]);
        Assert.DoesNotContain("_gift_alram", menu[menu.Length - 1]);
    }

    [Fact]
    public void RegionLevelsOpenOneAfterAnotherAndOkWaitsForTheLast()
    {
        Shows(0, "G5_address_ui_bt_ok (240, 160) button (disabled)", "G5_address_ui_bt_date1 (240, 160) button (disabled)",
            // a state chosen opens the city, not yet OK
            "G5_address_ui_bt_ok (240, 160) button (disabled)", "G5_address_ui_bt_date1 (240, 160) button\n",
            "G5_address_ui_bt_date2 (240, 160) button (disabled)", "\"Seoul\"", "\"Choose a city\"",
            // the ward chosen: OK, and no dong below it
            "G5_address_ui_bt_ok (240, 160) button\n", "G5_address_ui_bt_date3 (240, 160) button (disabled)",
            "\"Seoul\"", "\"Jongno-gu\"", "\"Sajik-dong\"",
            // another state clears the levels below it
            "G5_address_ui_bt_ok (240, 160) button (disabled)", "G5_address_ui_bt_date2 (240, 160) button (disabled)",
            "\"Busan\"", "\"Choose a city\"", "\"Choose a ward\"",
            "Your region has been saved.");
    }

    [Fact]
    public void EmblemAlbumTurnsItsFourPagesAndShowsAnEmblemsNameAndDescription()
    {
        Shows(1, "G5_emblem_ui_sta_page_num (240, 160) \"1\"", "G5_emblem_ui_txt_data0 (240, 160) \"Beginner\"",
            "\"Read the game guide to its last page.",
            // Emblem 5 tells the count of grade S clears at which it is awarded.
            "G5_emblem_ui_txt_data0 (240, 160) \"Combo Master\"", "\"Clear adventure maps with grade S 3 times.",
            "G5_emblem_ui_sta_page_num (240, 160) \"3\"",
            "G5_emblem_ui_txt_data0 (240, 160) \"Winner\"", "\"Win 1 two-player matches.",
            "G5_emblem_ui_sta_page_num (240, 160) \"4\"", "G5_main_ui_bt_sub_emb (240, 160) button");
        // Seen, the new emblems leave no mark.
        Assert.DoesNotContain("_emb_alram", sessions.First[1]);
    }

    [Fact]
    public void HelpTurnsItsTwelvePagesBothWaysAndEscapeClosesIt()
    {
        // The joypot's guide (page 11) reads the joypot's text, as ShowGuide's pages and the string rows go.
        Shows(2, "\"1 / 12 \"", "\"Goal\"", "\"12 / 12 \"", "\"Have fun!\"", "\"11 / 12 \"", "\"Joypot\"", "\"2 / 12 \"", "\"Swap\"",
            "show:\nshow:\n  G5_main_ui_bt_adv (240, 160) button");
    }

    [Fact]
    public void OptionsAreSavedOnLeavingAndReadAgainAtTheNextStartAndTheRegionChangesUnlessCancelled()
    {
        Shows(3, "G5_option_ui_bt_sound0_img (240, 160) sprite frame 1", "G5_option_ui_bt_eff0_img (240, 160) sprite\n",
            "G5_option_ui_bt_rull0_img (240, 160) sprite frame 1",
            "\"Busan  Haeundae-gu  U-dong  \"", "\"Busan  Haeundae-gu  U-dong  \"", "\"Busan  Haeundae-gu  Jung-dong  \"");
        Assert.Contains("OpenURL: " + GlobalMyInfo.Url_JungleBellPage, sessions.Log);
        Assert.Contains("OpenURL: https://www.facebook.com/", sessions.Log);
        Assert.Contains("G5_option_ui_bt_sound0_img (240, 160) sprite frame 1", sessions.Again);
        Assert.Contains("G5_option_ui_bt_eff0_img (240, 160) sprite\n", sessions.Again);
        Assert.Contains("G5_option_ui_bt_rull0_img (240, 160) sprite frame 1", sessions.Again);
    }

    [Fact]
    public void RankingsShowMyRankByRegionARegionsPagesTheStreakAndTheFriendsFourToAPage()
    {
        Shows(7, "G5_rank_ui_txt_userName0 (240, 160) \"Korea\"", "G5_rank_ui_txt_userScore0 (240, 160) \"No.1\"",
            "G5_rank_ui_txt_userName3 (240, 160) \"Jung-dong\"", "G5_rank_ui_txt_myinfo (240, 160) \"My best: 0m\"",
            "G5_rank_ui_txt_userRank0 (240, 160) \"1\"", "G5_rank_ui_txt_userScore0 (240, 160) \"0m\"",
            "G5_rank_ui_txt_userRank3 (240, 160) \"4\"",
            "G5_rank_ui_bt_left (240, 160) button", "G5_rank_ui_txt_userRank0 (240, 160) \"5\"",
            "show:\nshow:", "G5_rank_ui_txt_myinfo (240, 160) \"My best: 0 wins in a row\"");
        // The region list's last page holds rank 5 alone, and no right arrow.
        Assert.DoesNotContain("G5_rank_ui_bt_right", sessions.First[7].Split(new string[] { "show:" }, StringSplitOptions.None)[3]);
        // The friends who play, member 1 among them, four to a page; right and left turn the pages.
        string[] pages = sessions.Again.Split(new string[] { "show:" }, StringSplitOptions.None);
        string first = pages[pages.Length - 3], second = pages[pages.Length - 2], back = pages[pages.Length - 1];
        string[] names = new string[5];
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal((i + 1).ToString(), Text(first, "G5_rank_ui_txt_userRank" + i));
            Assert.Equal("0m", Text(first, "G5_rank_ui_txt_userScore" + i));
            names[i] = Text(first, "G5_rank_ui_txt_userName" + i);
            Assert.Equal(names[i], Text(back, "G5_rank_ui_txt_userName" + i));
        }
        Assert.Equal("5", Text(second, "G5_rank_ui_txt_userRank0"));
        Assert.Equal("", Text(second, "G5_rank_ui_txt_userRank1"));
        names[4] = Text(second, "G5_rank_ui_txt_userName0");
        Array.Sort(names, StringComparer.Ordinal);
        Assert.Equal(new string[] { "PC_1", "facebook_2", "facebook_3", "facebook_4", "facebook_5" }, names);
        foreach (string page in new string[] { first, back })
        {
            Assert.Contains("G5_rank_ui_bt_right", page);
            Assert.DoesNotContain("G5_rank_ui_bt_left", page);
        }
        Assert.DoesNotContain("G5_rank_ui_bt_right", second);
        Assert.Contains("G5_rank_ui_bt_left", second);
    }

    [Fact]
    public void DartThrowWinsAPrizeSharedWithAFriendAndNoDartOrNoDiamondsIsRefused()
    {
        string prize = Regex.Match(sessions.First[4], "You won (.*)!").Groups[1].Value;
        Shows(4, "G5_roulette_ui_bt_start (240, 160) button", "You won " + prize + "!",
            "G5_friend_ui_txt_name (240, 160) \"facebook_1\"", "G5_friend_ui_txt_name#21 (240, 160) \"Next\"\n",
            "show:", "G5_friend_ui_txt_name#21 (240, 160) \"tester_21\"\n", "G5_friend_ui_txt_name#31 (240, 160) \"tester_31\"\n",
            "Your message has been sent.",
            "PC_1 sent you " + prize + ".", "show:\nshow:\n  G5_roulette_ui_txt_limit (240, 160) \"59:",
            "G5_rouletteBuy_ui_txt_coinNum (240, 160) \"x5\"", "You do not have enough diamonds for these darts.");
        // The five diamonds bought in the shop buy five darts.
        Shows(8, "G5_roulette_ui_txt_cash (240, 160) \"0\"", "G5_roulette_ui_bt_start (240, 160) button");
    }

    [Fact]
    public void TheHourGivesADartOffTheDartScreenWhileTheDartScreenAsksTheServer()
    {
        Shows(4, "G5_roulette_ui_txt_limit (240, 160) \"59:", "darts 0", "darts 1");
    }

    [Fact]
    public void CoinShopListsTheCardsLeavesAnUnpaidPurchaseAndTakesAPaidOneOrAGiftForAFriend()
    {
        Shows(5, "\"500 Coins | $0.99\"", "\"65 Diamonds | $9.99\"", "\"[5 Diamonds] | 5 Diamonds card: 5 diamonds for $0.99.\"",
            "show:\nshow:", "Your purchase is complete!", "Your purchase is complete! | Bonus coins | 500 coins",
            "Your message has been sent.", "PC_1 sent you 500 Coins.", "G5_grademoney_ui_txt_cash (240, 160) \"5\"");
        // The coins bought are the server's, asked again after the purchase: 30 to start, the dart's prize, 500.
        Assert.InRange(int.Parse(Text(sessions.First[5], "G5_grademoney_ui_txt_coin")), 530, 630);
        Assert.Contains("BuyProduct jb40000010: Failed", sessions.Log);
        Assert.Contains("BuyProduct jb40000006: Failed", sessions.Log);
    }

    [Fact]
    public void ShopAsksBeforeACardWouldPassTheMostCoinsAPlayerHolds()
    {
        Shows(8, "You will go over the maximum amount you can hold.", "G5_coin_txt_data (240, 160) \"\"",
            "G5_coin_txt_data (240, 160) \"[5 Diamonds]");
    }

    [Fact]
    public void GiftBoxReceivesACoinCardDeletesAGiftAndKeepsItsOnlyPage()
    {
        string prize = Regex.Match(sessions.First[4], "You won (.*)!").Groups[1].Value;
        Shows(6, "G5_main_ui_bt_sub_gift_alram (240, 160) sprite", "G5_gift_ui_txt_itemName0 (240, 160) \"" + prize + "\"",
            "G5_gift_ui_txt_itemName1 (240, 160) \"500 Coins\"", "A gift from PC_1: 500 Coins", "The item has been applied.",
            "G5_gift_ui_txt_itemName0 (240, 160) \"\"", "G5_gift_ui_sta_page_num (240, 160) \"1\"");
        Assert.Equal(int.Parse(Text(sessions.First[5], "G5_grademoney_ui_txt_coin")) + 500,
            int.Parse(Text(sessions.First[6], "G5_grademoney_ui_txt_coin")));
        Assert.True(sessions.First[6].EndsWith("show:\n"), "the new gift's mark stays after leaving");
    }
}
