using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static Session;
using Lobby = G5_OneLobby.E_LOBBY_TYPE;

// The joypot. The job: member 1 buys a seed, is refused one it cannot pay, chooses it as
// representative and gifts it to member 2, whose gift box then holds it; each member is a Player of its
// own against the server stand-in (Session's harness). Then the rules it rests on, in the game the Player
// started: growth and hunger by time, the cost checks, and the pages loaded at login. It runs with the
// session tests, one class after another (a loaded machine misses the game's 1.5-second connect wait).
[Collection("Session")]
public class JoypotTests : IClassFixture<JoypotTests.Game>
{
    // Runs the test's step on the game's thread once, when the new member picks a region after logging in.
    public class AtRegionScreen : MonoBehaviour
    {
        void Update()
        {
            if (G5_OneLobby.inst == null || G5_OneLobby.inst.mCurLobby != Lobby.SELECT_ADDRESS)
                return;
            ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("step"))();
            Destroy(this);
        }
    }

    // The exp of the six adventure clears that take a new member to level 5 and emblem 24, reported as a
    // clear reports it (GlobalMyInfo.CalcExpCoin).
    static void SixClears() { ST<G5_NetMgr>.inst().SendREQ_SET_UPDATE_LEVEL_INFO(180); }

    // A member's run in a domain of its own, with a data folder of its own; what it noted.
    static string Run(CrossAppDomainDelegate member, ServerProcess server)
    {
        string data = TempDir();
        string notes = InDomain(member, "data", data, "server", server);
        Directory.Delete(data, true);
        return notes;
    }

    // The member's steps in the Player, with a step of the test's at the region screen.
    static void PlayWith(CrossAppDomainDelegate step, params object[] steps)
    {
        AppDomain.CurrentDomain.SetData("step", step);
        UnityEngine.Object.DontDestroyOnLoad(new GameObject().AddComponent<AtRegionScreen>().gameObject);
        Play(Options(), steps);
    }

    [Fact]
    public void MemberOneBuysASeedMakesItRepresentativeAndGiftsItToMemberTwo()
    {
        using (ServerProcess server = new ServerProcess())
        {
            // Member 2 comes first, so that member 1 finds it among the friends who play.
            Run(MemberTwoJoins, server);
            string[] shows = Run(MemberOneGifts, server).Split(new string[] { "show:" }, StringSplitOptions.RemoveEmptyEntries);
            string box = Run(MemberTwoOpensTheGiftBox, server);

            Assert.Equal(4, shows.Length);
            Assert.Contains("not have enough coins", shows[0]);
            Assert.Contains("G5_joy_ui_txt_coin (240, 160) \"10\"", shows[1]);
            Assert.Contains("Your message has been sent.", shows[2]);
            // The HUD of the main screen shows the representative: the seed in its pot.
            Assert.Contains("smart_seed0_ani_0(Clone) (240, 160) model", shows[3]);
            Assert.Contains("smart_pot0_ani(Clone) (240, 160) model", shows[3]);
            Assert.Contains("G5_gift_ui_txt_itemName0 (240, 160) \"Sunflower Seed\"", box);
        }
    }

    static void MemberTwoJoins()
    {
        Play(Options(), "key F2", On(Lobby.SELECT_ADDRESS));
    }

    static void MemberOneGifts()
    {
        PlayWith(SixClears, "key F1", Until(() => GlobalMyInfo.nLevel == 4), "click G5_address_ui_bt_cancel", On(Lobby.MAIN),
            // The emblems are looked at when the first guide ends.
            "click G5_guide_ui_bt_next", "click G5_guide_ui_bt_end", "click G5_grademoney_ui_bt_joy", On(Lobby.JOYPOT),
            // 40 coins for the tulip; a new member has 30.
            "click G5_joy_ui_bt_seedBuy1", "click G5_sistemPopup_ui_bt_ok", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
            "click G5_joy_ui_bt_seedBuy0", "click G5_sistemPopup_ui_bt_ok", Until(() => GlobalMyInfo.m_nCoin < 30),
            "show G5_joy_ui_txt_coin", "click G5_joyShare_ui_bt_share", "click 2", "show G5_sistemPopup_txt", "click G5_sistemPopup_ui_bt_end",
            "click G5_joy_ui_bt_slot_0", "click G5_joy_ui_bt_prevScene", On(Lobby.MAIN), "show smart_");
    }

    static void MemberTwoOpensTheGiftBox()
    {
        Play(Options(), "key F2", On(Lobby.DART), "click G5_roulette_ui_bt_end", On(Lobby.MAIN),
            "click G5_common_ui_bt_sub", "click G5_main_ui_bt_sub_gift", On(Lobby.GIFT),
            Until(() => GlobalMyInfo.mGiftList.Count > 0), "show G5_gift_ui_txt_itemName0");
    }

    // The rules run in the game as the Player starts it, on its thread, once member 1 has logged in to a
    // server stand-in of their own (the purchases need the connection); each leaves its result.
    static void AllRules()
    {
        foreach (CrossAppDomainDelegate rule in new CrossAppDomainDelegate[] { GrowAndStarve, BuyAndCare, LogIn })
        {
            try { rule(); }
            catch (Exception e) { Result(rule.Method.Name, e.ToString()); }
        }
        AppDomain.CurrentDomain.SetData("done", true);
    }

    public class Game : IDisposable
    {
        readonly ServerProcess server = new ServerProcess();
        readonly string results;

        public Game() { results = Run(RulesAfterLogIn, server); }

        public void Dispose() { server.Dispose(); }

        public string Result(string rule)
        {
            foreach (string line in results.Split('\n'))
                if (line.StartsWith(rule + ": "))
                    return line.Substring(rule.Length + 2);
            return results;
        }
    }

    static void RulesAfterLogIn()
    {
        PlayWith(AllRules, "key F1", Until(() => AppDomain.CurrentDomain.GetData("done") != null));
    }

    readonly Game game;

    public JoypotTests(Game game) { this.game = game; }

    static void Result(string rule, string result) { Note(rule + ": " + result.Replace("\n", " ")); }

    static string Alarms()
    {
        List<string> alarms = new List<string>();
        for (JoyAlarm alarm = JoySys.PopAlarm(); alarm != null; alarm = JoySys.PopAlarm())
            alarms.Add(alarm.mEvent + " " + alarm.mLine + "/" + alarm.mCharSlot);
        return string.Join(", ", alarms.ToArray());
    }

    [Fact]
    public void ASeedGrowsAnExpEveryTenMinutesUntilItGoesHungry()
    {
        Assert.Equal("25 min: exp 2 level 0 NORMAL; 65 min: exp 6 level 1 NORMAL LEVELUP 0/-1; "
            + "200 min: exp 15 level 1 LACK LACK 0/-1; 300 min: exp 15 level 1 LACK; cared: NORMAL NORMAL 0/-1; "
            + "life 1000 min: Normal, 2000 min: Bad", game.Result("GrowAndStarve"));
    }

    // Sunflower seed: a level at 6, 18, 36 and 60 exp; care lasts 120 minutes at level 0 and 150 at
    // level 1; a good character under 900 minutes of life, a normal one under 1800.
    static void GrowAndStarve()
    {
        JoySys.ClearAllJoy();
        JoySys.mCurLine = 0;
        DateTime start = JoySys.mCurServerDate;
        MySeed seed = JoySys.GetLine(0).BuySeed(60000000);
        List<string> steps = new List<string>();
        int before = 0;
        foreach (int minutes in new int[] { 25, 65, 200, 300 })
        {
            seed.Update(start.AddMinutes(minutes), start.AddMinutes(before));
            before = minutes;
            steps.Add(string.Format("{0} min: exp {1} level {2} {3} {4}", minutes, seed.mExp, seed.mLevel, seed.mState, Alarms()).TrimEnd());
        }
        JoySys.mCurServerDate = start.AddMinutes(300);
        seed.CareComplete();
        steps.Add("cared: " + seed.mState + " " + Alarms());
        JoySys.mCurServerDate = start.AddMinutes(1000);
        seed.CalcLeftState();
        string life = seed.mLeftState.ToString();
        JoySys.mCurServerDate = start.AddMinutes(2000);
        seed.CalcLeftState();
        steps.Add(string.Format("life 1000 min: {0}, 2000 min: {1}", life, seed.mLeftState));
        JoySys.mCurServerDate = start;
        Result("GrowAndStarve", string.Join("; ", steps.ToArray()));
    }

    [Fact]
    public void PurchasesAndCareAreRefusedWithoutTheMoneyTheLevelOrTheRightJoy()
    {
        Assert.Equal("tulip, 30 coins: 70000011; rose, no cash: 70000011; tulip, level 2: 70000036; tulip: sent; "
            + "care, 4 coins: 70000229; care, 5 coins: sent; "
            + "pot in use: 70000228; blue pot, 30 coins: 70000011; flower pot, level 3: 70000132; "
            + "grow item on a character: 70000125; character item on a seed: 70000126; good item on a good character: 70000227",
            game.Result("BuyAndCare"));
    }

    // The popup the check raised, by its string code, or "sent" for a request that went out.
    static string Outcome(int request)
    {
        string shown = null;
        foreach (GameObject go in EngineHost.Objects())
            if (go.name == "G5_sistemPopup_txt" && go.active)
                shown = go.GetComponent<SpriteText>().Text;
        GlobalPopup.Just_ShutDown();
        foreach (int code in new int[] { 70000011, 70000036, 70000229, 70000228, 70000132, 70000125, 70000126, 70000227 })
            if (shown != null && shown.Contains(StringMgr.GetDesc(code)))
                return code.ToString();
        bool sent = ST<G5_NetMgr>.inst().IsPacketLock(request);
        ST<G5_NetMgr>.inst().PacketUnLock(request);
        return sent ? "sent" : shown;
    }

    static void BuyAndCare()
    {
        JoySys.ClearAllJoy();
        JoySys.mCurLine = 0;
        GlobalMyInfo.m_nCash = 0;
        foreach (int request in new int[] { Packet.REQ_BUY_JOYPOT_SEED, Packet.REQ_UPDATE_JOYPOT_STATE, Packet.REQ_BUY_JOYPOT_POT, Packet.REQ_BUY_JOYPOT_SPECIAL_ITEM })
            ST<G5_NetMgr>.inst().PacketUnLock(request);
        List<string> outcomes = new List<string>();
        JoyLineDlg seeds = new JoyLineDlg(null);
        // Tulip: 40 coins from level 2; rose: 1 cash from level 4.
        foreach (object[] buy in new object[][] {
            new object[] { "tulip, 30 coins", 1, 30, 4 }, new object[] { "rose, no cash", 2, 100, 4 },
            new object[] { "tulip, level 2", 1, 100, 1 }, new object[] { "tulip", 1, 100, 4 } })
        {
            GlobalMyInfo.m_nCoin = (int)buy[2];
            GlobalMyInfo.nLevel = (int)buy[3];
            seeds.G5_joy_ui_bt_seedBuy((int)buy[1]);
            GlobalPopup.Yes();
            outcomes.Add(buy[0] + ": " + Outcome(Packet.REQ_BUY_JOYPOT_SEED));
        }

        // A sunflower seed's first care costs 5 coins.
        MySeed seed = JoySys.GetLine(0).BuySeed(60000000);
        foreach (int coins in new int[] { 4, 5 })
        {
            GlobalMyInfo.m_nCoin = coins;
            seed.FillCare();
            outcomes.Add("care, " + coins + " coins: " + Outcome(Packet.REQ_UPDATE_JOYPOT_STATE));
        }

        // Line 0 holds the clay pot (60100000); the blue pot is 50 coins, the flower pot 100 from level 3.
        PotItemDlg shop = new PotItemDlg(null);
        shop.Init(true);
        foreach (object[] buy in new object[][] {
            new object[] { "pot in use", 0, 100, 4 }, new object[] { "blue pot, 30 coins", 1, 30, 4 },
            new object[] { "flower pot, level 3", 2, 200, 2 } })
        {
            GlobalMyInfo.m_nCoin = (int)buy[2];
            GlobalMyInfo.nLevel = (int)buy[3];
            shop.G5_joy_ui_bt_potBuy((int)buy[1]);
            GlobalPopup.Yes();
            outcomes.Add(buy[0] + ": " + Outcome(Packet.REQ_BUY_JOYPOT_POT));
        }

        // Item 0 grows a seed to the top, item 2 turns a character into the good one; a character
        // 10000000 is the sunflower's good one.
        GlobalMyInfo.m_nCash = 10;
        shop.Init(false);
        JoySys.GetLine(0).ForceAddChar(10000000, 0);
        foreach (object[] use in new object[][] {
            new object[] { "grow item on a character", 0, 0 }, new object[] { "character item on a seed", 2, -1 },
            new object[] { "good item on a good character", 2, 0 } })
        {
            JoySys.GetLine(0).SetCurCharSlot((int)use[2]);
            shop.G5_joy_ui_bt_potBuy((int)use[1]);
            GlobalPopup.Yes();
            outcomes.Add(use[0] + ": " + Outcome(Packet.REQ_BUY_JOYPOT_SPECIAL_ITEM));
        }
        Result("BuyAndCare", string.Join("; ", outcomes.ToArray()));
    }

    [Fact]
    public void LoginLoadsThePageThenCatchesTheSeedsUpFromTheCareEndDate()
    {
        Assert.Equal("line 2: seed 60000002 exp 22 level 1 NORMAL, pot 60100001, cared 40 and started 100 min ago; "
            + "line 3: seed 60000003 exp 12 LACK; line 4: character 10000012 with gift 60000004; "
            + "alarms GIFT 4/0, LACK 3/-1; representative 4/0; logged in True", game.Result("LogIn"));
    }

    // Times on the wire are the digits yyyyMMddHHmmss in a long (the server stand-in's Time).
    static long Stamp(DateTime t) { return long.Parse(t.ToString("yyyyMMddHHmmss")); }

    // The answer to a request: its number is the request's plus one.
    static PACKET Answer(int request, Action<BinaryWriter> write)
    {
        MemoryStream body = new MemoryStream();
        write(new BinaryWriter(body));
        PACKET packet = new PACKET();
        packet.ptcl = (ushort)(request + 1);
        packet.byteBuffer = body.ToArray();
        return packet;
    }

    static void LogIn()
    {
        DateTime clock = DateTime.Now, now = clock.AddTicks(-(clock.Ticks % TimeSpan.TicksPerSecond));
        // Line 2: a rose seed at 20 exp (level 1 from 11, care lasting 150 minutes there), cared 40
        // minutes ago; line 3: a daisy seed cared 200 minutes ago, past its 120 minutes; line 4: a
        // character with a gift.
        PACKET page = Answer(new REQ_JOYPOT_INFO().ptcl, w =>
        {
            w.Write((byte)ANS_JOYPOT_INFO.eAnsCode.INQUIRY_SUCCESS);
            w.Write(0);
            for (int slot = 0; slot < 9; slot++)
            {
                uint seed = slot == 2 || slot == 3 ? 60000000u + (uint)slot : 0, chr = slot == 4 ? 10000012u : 0;
                w.Write((byte)0);
                w.Write((byte)slot);
                w.Write(seed);
                w.Write(slot == 2 ? 60100001u : 0);
                w.Write(chr);
                w.Write(0u);
                w.Write(0u);
                w.Write(0);
                w.Write(seed == 0 ? 0 : Stamp(now.AddMinutes(slot == 2 ? -40 : -200)));
                w.Write(0L);
                w.Write(seed + chr);
                w.Write(0);
                w.Write(slot == 2 ? 20u : slot == 3 ? 12u : 0);
                w.Write(0L);
                w.Write(slot == 4 ? 60000004u : 0);
                w.Write(0u);
                w.Write(0u);
                w.Write(seed == 0 ? 0 : Stamp(now.AddMinutes(-100)));
            }
        });
        JoyNetMgr joy = ST<JoyNetMgr>.inst();
        joy.StartLogin();
        joy.OnReceivePacket(ref page);
        PACKET representative = Answer(Packet.REQ_REPRESENTATIVE_JOYPOT_INFO, w => { w.Write(10000012u); w.Write(0u); });
        joy.OnReceivePacket(ref representative);
        PACKET time = Answer(Packet.REQ_SERVERTIME_INFO, w => w.Write(Stamp(now)));
        joy.OnReceivePacket(ref time);
        // The care end date the client last sent, 20 minutes ago.
        PACKET careEnd = Answer(Packet.REQ_USER_JOYPOT_CARE_END_DATE_INFO, w => { w.Write((byte)0); w.Write(Stamp(now.AddMinutes(-20))); });
        joy.OnReceivePacket(ref careEnd);

        MySeed rose = JoySys.GetLine(2).GetSeed(), daisy = JoySys.GetLine(3).GetSeed();
        MyChar character = JoySys.GetLine(4).GetChar(0);
        Result("LogIn", string.Format("line 2: seed {0} exp {1} level {2} {3}, pot {4}, cared {5} and started {6} min ago; "
            + "line 3: seed {7} exp {8} {9}; line 4: character {10} with gift {11}; alarms {12}; representative {13}/{14}; logged in {15}",
            rose.mCode, rose.mExp, rose.mLevel, rose.mState, JoySys.GetLine(2).GetPot().mData.mCode,
            (now - rose.mLastCareDate).TotalMinutes, (now - rose.mStartDate).TotalMinutes,
            daisy.mCode, daisy.mExp, daisy.mState, character.mCode, character.GetGiftCode(), Alarms(),
            JoySys.mCurLine, JoySys.GetCurLineCharSlot(), joy.mIsLogin));
    }
}
