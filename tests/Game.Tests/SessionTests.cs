/*
 * Drives the game's session and account behaviour end to end. Each test hands a static scenario to
 * InDomain, which runs it in a fresh application domain and returns the lines the scenario noted;
 * the domain gets a data folder, an optional ServerProcess and an optional Signal as domain data.
 * Most scenarios call Play, which configures the Player and feeds it a User whose queue mixes
 * typed commands, conditions polled against the game's state, and actions run in between.
 * ServerProcess and Signal derive from MarshalByRefObject, so a domain works on the very objects
 * the test holds, and a restart or set made inside a game run is seen outside it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static Session;
using Lobby = G5_OneLobby.E_LOBBY_TYPE;

// Session and account, as a user runs it through the Player, each run in an application
// domain of its own (the game starts once a domain), then the rules it rests on; the three classes
// run one after the other (a loaded machine makes the game's 1.5-second connect wait miss). Saves and
// auto-login:
[Collection("Session")]
public class SessionTests
{
    [Fact]
    public void ARestartAfterPlayLogsInByItselfWithTheSavedMoneyAndMaps()
    {
        // One server serves both runs, and the same data folder is passed to both, so the second
        // run starts from the files the first one saved.
        using (ServerProcess server = new ServerProcess())
        {
            string data = TempDir();
            string played = InDomain(PlayOneMap, "data", data, "server", server);
            string restarted = InDomain(RestartWithoutAKey, "data", data, "server", server);
            Directory.Delete(data, true);

            // For example "coin 30 grade A\n" passes: the coin count must be at least one with no
            // leading zero, and the grade one of the four letters the pattern allows.
            Assert.Matches("^coin [1-9][0-9]* grade [ABCS]\n$", played);
            // The same money and map grade, and the friend check found member 1's ranking record.
            Assert.Equal(played + "ranked\n", restarted);
        }
    }

    static void PlayOneMap()
    {
        // F1 at the login screen leads to the address screen, whose cancel reaches the main lobby;
        // seven next clicks pass the adventure story before the stage screen, and Map_50110000
        // starts that map. Once the state is Play, F2 is followed by a wait for the adventure
        // result screen, where money and grade are noted.
        Play(Options(), "key F1", On(Lobby.SELECT_ADDRESS), "click G5_address_ui_bt_cancel", On(Lobby.MAIN),
            "click G5_main_ui_bt_adv", On(Lobby.STORY_ADV), "click G5_ad_story_ui_bt_next0", "click G5_ad_story_ui_bt_next0",
            "click G5_ad_story_ui_bt_next0", "click G5_ad_story_ui_bt_next0", "click G5_ad_story_ui_bt_next0",
            "click G5_ad_story_ui_bt_next0", "click G5_ad_story_ui_bt_next0", On(Lobby.STAGE),
            "click G5_adv_stageselect_ui_bt_map00", On(Lobby.MAP), "click Map_50110000",
            Until(() => GameStateMgr.State == GameStateMgr.eState.Play), "key F2", On(Lobby.RESULT_ADV), Note(MoneyAndMap));
    }

    static void RestartWithoutAKey()
    {
        // No login command is typed: the run only waits for the lobby to leave LOGIN by itself,
        // then waits for a friend rank of zero or more before noting "ranked".
        Play(Options(), Until(() => G5_OneLobby.inst.mCurLobby != Lobby.LOGIN), Note(MoneyAndMap),
            Until(() => RankMgr_Friends.GetMyRank_byMaxMeter() >= 0), Note(() => "ranked"));
    }

    static string MoneyAndMap()
    {
        // Map 50110000 in group 0 is the map PlayOneMap plays, and both runs note through this
        // method, so the equality assert compares like with like.
        return "coin " + GlobalMyInfo.m_nCoin + " grade " + GlobalMyInfo.m_StageData.GetGrade(0, 50110000);
    }

    [Fact]
    public void ACorruptedProfileIsResetWithItsPopup()
    {
        string data = TempDir();
        // An offline start writes a profile into the data folder without any server.
        InDomain(Offline, "data", data);
        // The level (after the version, the month, the login date and four strings) is raised by 5,
        // and the first checksum is left as it was.
        string file = Path.Combine(data, "PPZ", "private.1bmp");
        byte[] bytes = File.ReadAllBytes(file);
        BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
        // ReadBytes(16) passes the fixed-size fields the comment above names, and each ReadString
        // consumes one length-prefixed string, so Position ends on the level's first byte.
        reader.ReadBytes(16);
        for (int i = 0; i < 4; i++)
            reader.ReadString();
        bytes[reader.BaseStream.Position] += 5;
        File.WriteAllBytes(file, bytes);
        // Started on the changed file, the game is expected to reset the level to 0 and raise the
        // system popup, whose text the show step prints.
        string notes = InDomain(StartWithTheProfile, "data", data);
        Directory.Delete(data, true);

        Assert.StartsWith("level 0\n", notes);
        Assert.Contains("did not pass the check", notes);
    }

    static void Offline()
    {
        // Offline button, then OK on the popup it raises, then a wait for the main lobby; by then
        // the profile is on disk.
        Play(Options(), "click G5_loginPage2_ui_bt_offline", "click G5_sistemPopup_ui_bt_ok", On(Lobby.MAIN));
    }

    static void StartWithTheProfile()
    {
        Play(Options(), Until(() => GlobalPopup.GetCount() > 0), Note(() => "level " + GlobalMyInfo.nLevel), "show G5_sistemPopup_txt");
    }

    [Fact]
    public void TheProfileReadsBackWhatWasSavedAndRefusesChangedCountersAndOtherVersions()
    {
        string data = TempDir();
        string notes = InDomain(SaveAndLoad, "data", data);
        Directory.Delete(data, true);

        Assert.Equal("coin 1234 cash 7 level 3 exp 210 wins 4 grade A\n"
            + "coin 0 level 0 wins 0 popup True\n"
            + "coin 0 popup SaveData Version Error!  Delete [ PPZ ] !!!\n"
            + "coin 1234 offline 999 popup False\n", notes);
    }

    static void SaveAndLoad()
    {
        // StartGame loads the scenes without the Player's input, so the fields below can be set
        // and Save and Load called directly.
        StartGame();
        GlobalMyInfo.m_nCoin = 1234;
        GlobalMyInfo.m_nCash = 7;
        GlobalMyInfo.nLevel = 3;
        GlobalMyInfo.mExp = 210;
        GlobalMyInfo.m_nWinCount = 4;
        MyMap map = GlobalMyInfo.m_StageData.GetAllMap(0)[0];
        map.SetGrade(MyMap.Grade.A);
        GlobalMyInfo.Save("test");
        string file = Path.Combine(Application.dataPath, "PPZ", "private.1bmp");
        // The first save is kept as bytes, so that a single byte from a later save can be spliced
        // into it.
        byte[] saved = File.ReadAllBytes(file);
        // ResetData clears the fields first, so the noted values can only have come from Load.
        GlobalMyInfo.ResetData();
        GlobalMyInfo.Load();
        Note("coin " + GlobalMyInfo.m_nCoin + " cash " + GlobalMyInfo.m_nCash + " level " + GlobalMyInfo.nLevel + " exp "
            + GlobalMyInfo.mExp + " wins " + GlobalMyInfo.m_nWinCount + " grade " + GlobalMyInfo.m_StageData.GetGrade(0, map.MapCode));

        // One more win, written where the save keeps it, with the second checksum left as it was.
        GlobalMyInfo.m_nWinCount = 5;
        GlobalMyInfo.Save("test");
        byte[] more = File.ReadAllBytes(file);
        int at = 0;
        // Scans to the first byte where the two saves differ.
        while (saved[at] == more[at])
            at++;
        // Only that byte is copied into the old save. Load must then reject the file: the second
        // expected line shows everything reset and the popup holding the description with id
        // 70000176.
        saved[at] = more[at];
        File.WriteAllBytes(file, saved);
        GlobalMyInfo.Load();
        Note("coin " + GlobalMyInfo.m_nCoin + " level " + GlobalMyInfo.nLevel + " wins " + GlobalMyInfo.m_nWinCount
            + " popup " + PopupText().Contains(StringMgr.GetDesc(70000176)));

        // Closes the checksum popup, so the next PopupText reads the version popup.
        GlobalPopup.Just_ShutDown();
        // CURRENT - 1 is written as an int over the first four bytes, the version's place, so only
        // the version check can fail.
        BitConverter.GetBytes((int)GlobalMyInfo.VERSION.CURRENT - 1).CopyTo(more, 0);
        File.WriteAllBytes(file, more);
        GlobalMyInfo.Load();
        Note("coin " + GlobalMyInfo.m_nCoin + " popup " + PopupText());

        // Offline coins past their cap of 999, as the 30 a new character gets online on top of 999, are
        // saved capped, so that the profile passes its check.
        GlobalPopup.Just_ShutDown();
        // 1234 coins and 1029 offline coins go in; the expected line reads 1234 and 999 back with
        // no popup.
        GlobalMyInfo.m_nCoin = 1234;
        GlobalMyInfo.m_nObtained_Offline_Coin = 999 + 30;
        GlobalMyInfo.Save("test");
        GlobalMyInfo.Load();
        Note("coin " + GlobalMyInfo.m_nCoin + " offline " + GlobalMyInfo.m_nObtained_Offline_Coin + " popup " + (GlobalPopup.GetCount() > 0));
    }

    [Fact]
    public void TheSettingsFileReadsBackWhatWasSavedAndHidesIt()
    {
        string data = TempDir();
        string notes = InDomain(SettingsRoundTrip, "data", data);
        Directory.Delete(data, true);

        Assert.Equal("Alice Smith False True False 127.0.0.1 100000000000001 hidden True\n", notes);
    }

    static void SettingsRoundTrip()
    {
        // Only the data folder is configured; no scene is loaded, as SaveMgr's common file is
        // written and read directly.
        Player.Configure(new string[] { "--data", (string)AppDomain.CurrentDomain.GetData("data") });
        GlobalMyInfo.m_NickName = "Alice Smith";
        GlobalMyInfo.mBgmOn = false;
        GlobalMyInfo.mSoundOn = true;
        GlobalMyInfo.mDartAlarmOn = false;
        GlobalMyInfo.m_LoginIP = "127.0.0.1";
        GlobalMyInfo.m_MemberNo = 100000000000001;
        ST<SaveMgr>.inst().Save_CommonFile();
        // Every saved field is first given a different value, so each noted value must come from
        // Load_CommonFile.
        GlobalMyInfo.m_NickName = "Bob";
        GlobalMyInfo.mBgmOn = GlobalMyInfo.mDartAlarmOn = true;
        GlobalMyInfo.mSoundOn = false;
        GlobalMyInfo.m_LoginIP = "";
        GlobalMyInfo.m_MemberNo = 0;
        ST<SaveMgr>.inst().Load_CommonFile();
        // The name GetSaveDirName gives is read here as the file holding the saved text; "hidden
        // True" means MemberNo does not appear in it.
        string text = File.ReadAllText(ST<SaveMgr>.inst().GetSaveDirName());
        Note(GlobalMyInfo.m_NickName + " " + GlobalMyInfo.mBgmOn + " " + GlobalMyInfo.mSoundOn + " " + GlobalMyInfo.mDartAlarmOn
            + " " + GlobalMyInfo.m_LoginIP + " " + GlobalMyInfo.m_MemberNo + " hidden " + !text.Contains("MemberNo"));
    }
}

// Facebook sign-in on the device, logout, and a second login of the same member.
[Collection("Session")]
public class AccountTests
{
    [Fact]
    public void FacebookSignInOnAndroidReachesTheLobbyARefusedOneFailsAndLogoutGoesBack()
    {
        // Declared outside the using, so after disposal the object still exists and Options still
        // passes its port to the last run, where nothing listens any more.
        ServerProcess server = new ServerProcess();
        using (server)
        {
            try
            {
                // This folder is cleared before the Android runs and after them;
                // DirectoryNotFoundException derives from IOException, so an absent folder is
                // ignored.
                Directory.Delete("/sdcard/PPZ", true);
            }
            catch (IOException) { }
            // Without --fb-user the sign-in is refused; with it, member 100000000000001 named
            // Alice signs in.
            string refused = InDomain(SignInRefused, "data", TempDir(), "server", server);
            string signedIn = InDomain(SignInAndOut, "data", TempDir(), "server", server);
            Directory.Delete("/sdcard/PPZ", true);

            Assert.Contains("Could not log in with Facebook", refused);
            Assert.Contains("LOGIN member 0\n", refused);
            Assert.StartsWith("SELECT_ADDRESS member 100000000000001 Alice\nMAIN\nLOGIN member 0\n", signedIn);
            Assert.Contains("Returning to the login screen", signedIn);
        }
        // With the server gone, the sign-in fails and the login button can be pressed again.
        string unreachable = InDomain(SignInWithoutTheServer, "data", TempDir(), "server", server);
        Directory.Delete("/sdcard/PPZ", true);
        Assert.Contains("Could not connect to the server", unreachable);
        // The show step prints the control's name, position and kind, so this line shows the login
        // button is back after the failure.
        Assert.Contains("G5_loginPage2_ui_bt_login (240, 160) button\n", unreachable);
    }

    static void SignInRefused()
    {
        Play(Options("--platform", "Android"), "click G5_loginPage2_ui_bt_login", Until(() => GlobalPopup.GetCount() > 0),
            Note(Member), "show G5_sistemPopup_txt");
    }

    static void SignInWithoutTheServer()
    {
        Play(Options("--platform", "Android", "--fb-user", "100000000000001:Alice"), "click G5_loginPage2_ui_bt_login",
            Until(() => GlobalPopup.GetCount() > 0), "show G5_sistemPopup_txt", "show G5_loginPage2_ui_bt_login");
    }

    static void SignInAndOut()
    {
        // After sign-in the address screen is cancelled to MAIN. The sub menu then leads to the
        // option screen, whose login button raises a popup that OK confirms, ending at LOGIN with
        // member 0.
        Play(Options("--platform", "Android", "--fb-user", "100000000000001:Alice"), "click G5_loginPage2_ui_bt_login",
            On(Lobby.SELECT_ADDRESS), Note(() => Member() + " " + GlobalMyInfo.m_NickName), "click G5_address_ui_bt_cancel",
            On(Lobby.MAIN), Note(() => "MAIN"), "click G5_common_ui_bt_sub", "click G5_main_ui_bt_sub_setting", On(Lobby.OPTION),
            "click G5_option_ui_bt_login", Until(() => GlobalPopup.GetCount() > 0), "click G5_sistemPopup_ui_bt_ok",
            On(Lobby.LOGIN), Note(Member), "show G5_sistemPopup_txt");
    }

    static string Member()
    {
        // Gives the lobby then the member number, as in "LOGIN member 0".
        return G5_OneLobby.inst.mCurLobby + " member " + GlobalMyInfo.m_MemberNo;
    }

    [Fact]
    public void ADuplicateLoginSendsTheFirstPlayerBackToLogin()
    {
        using (ServerProcess server = new ServerProcess())
        {
            // Separate data folders, so the two games share only the server and the signal.
            string data = TempDir(), data2 = TempDir(), first = null;
            Signal inLobby = new Signal();
            // The first game runs in a domain on another thread; first is assigned there and read
            // only after Join.
            Thread thread = new Thread(delegate() { first = InDomain(LoggedInElsewhere, "data", data, "server", server, "signal", inLobby); });
            thread.Start();
            // This domain blocks on the same Signal until the first game reaches the address
            // screen, then logs in as the same member.
            string second = InDomain(LogInAsMember1, "data", data2, "server", server, "signal", inLobby);
            thread.Join();
            Directory.Delete(data, true);
            Directory.Delete(data2, true);

            Assert.StartsWith("LOGIN member 0\n", first);
            Assert.Contains("You were logged in on another device", first);
            Assert.EndsWith(" member 1\n", second);
            Assert.DoesNotContain("LOGIN", second);
        }
    }

    static void LoggedInElsewhere()
    {
        // new Action is needed because a method group is not an object. The User runs it as a step
        // once the address screen is up, then waits to be sent back to LOGIN.
        Play(Options(), "key F1", On(Lobby.SELECT_ADDRESS), new Action(((Signal)AppDomain.CurrentDomain.GetData("signal")).Set), On(Lobby.LOGIN),
            Until(() => GlobalPopup.GetCount() > 0), Note(Member), "show G5_sistemPopup_txt");
    }

    static void LogInAsMember1()
    {
        ((Signal)AppDomain.CurrentDomain.GetData("signal")).Wait();
        // Starts only after Wait returns, once the other game set the signal or 60 seconds passed.
        Play(Options(), "key F1", Until(() => G5_OneLobby.inst.mCurLobby != Lobby.LOGIN), Note(Member));
    }
}

// A dropped connection, the screen reserved for after a reconnect, and the keep-alive.
[Collection("Session")]
public class ReconnectTests
{
    [Fact]
    public void RestartingTheServerMidLobbyReconnects()
    {
        using (ServerProcess server = new ServerProcess())
        {
            string data = TempDir();
            string notes = InDomain(ServerRestartsInTheLobby, "data", data, "server", server);
            Directory.Delete(data, true);

            Assert.Equal("kicked in MAIN\nback in MAIN\n", notes);
            // Lines are cleared on restart, so this request was printed by the restarted server.
            Assert.True(server.Printed("REQ_GAME_CONNECTION"));
        }
    }

    static void ServerRestartsInTheLobby()
    {
        // A proxy to the test's ServerProcess, so Restart stops and starts the process the test
        // itself owns.
        ServerProcess server = (ServerProcess)AppDomain.CurrentDomain.GetData("server");
        // IsOn going false after the restart is read as the kick, and true again as the reconnect;
        // the lobby is expected to stay MAIN throughout.
        Play(Options(), "key F1", On(Lobby.SELECT_ADDRESS), "click G5_address_ui_bt_cancel", On(Lobby.MAIN),
            Until(() => KeepAliveEventor.IsOn), new Action(server.Restart),
            Until(() => !KeepAliveEventor.IsOn), Note(() => "kicked in " + G5_OneLobby.inst.mCurLobby),
            Until(() => KeepAliveEventor.IsOn), Note(() => "back in " + G5_OneLobby.inst.mCurLobby));
    }

    [Fact]
    public void AReservedScreenOpensOnlyFromTheScreenItWasReservedOn()
    {
        Assert.Equal("OPTION\nGIFT\nOPTION\n", InDomain(Reservations, "data", TempDir()));
    }

    static void Reservations()
    {
        StartGame();
        G5_OneLobby lobby = G5_OneLobby.inst;
        // GIFT is reserved while on MAIN but run while on OPTION, a different screen, so the lobby
        // stays OPTION.
        lobby.SetCurScene(Lobby.MAIN);
        lobby.SetReserveLoginNextAction(Lobby.GIFT, 0);
        lobby.SetCurScene(Lobby.OPTION);
        lobby.RunReserveLoginNextAction();
        Note(lobby.mCurLobby.ToString());
        // Reserved and run on OPTION, the reservation opens GIFT.
        lobby.SetReserveLoginNextAction(Lobby.GIFT, 0);
        lobby.RunReserveLoginNextAction();
        Note(lobby.mCurLobby.ToString());
        // Used up: a second run moves nowhere.
        lobby.SetCurScene(Lobby.OPTION);
        lobby.RunReserveLoginNextAction();
        Note(lobby.mCurLobby.ToString());
    }

    [Fact]
    public void AnAnsweredKeepAliveKeepsTheConnectionAndAMissingAnswerKicks()
    {
        Assert.Equal("None True\nKick_Default False\n", InDomain(KeepAlive));
    }

    static void KeepAlive()
    {
        // Only a G5_OneLobby component on a new GameObject is set up before the keep-alive starts;
        // no scene is loaded.
        new GameObject().AddComponent<G5_OneLobby>();
        KeepAliver.StartThread();
        // An answered send: Receive follows Send, and after the pause the event is None and IsOn
        // true.
        KeepAliver.Send(0);
        KeepAliver.Receive();
        Thread.Sleep(2800);
        Note(KeepAliveEventor.popEvent() + " " + KeepAliveEventor.IsOn);
        // The same send with no Receive, after the same 2800 ms pause, gives Kick_Default and IsOn
        // false; only the missing answer differs.
        KeepAliver.Send(0);
        Thread.Sleep(2800);
        Note(KeepAliveEventor.popEvent() + " " + KeepAliveEventor.IsOn);
        KeepAliver.Quit("test end");
    }
}

// The harness: the Player in a domain of its own, driven by the user's steps; the server stand-in as
// a process, so that a test can stop it and start it again.
static class Session
{
    // Runs f in an application domain of its own with the given data (name, value pairs) and gives
    // back what it noted.
    public static string InDomain(CrossAppDomainDelegate f, params object[] data)
    {
        // The new domain copies this one's setup, so it loads the same assemblies but gets fresh
        // statics, which is why each game start needs its own domain.
        AppDomain domain = AppDomain.CreateDomain("session", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            // Pairs are read name then value; an odd last element has no partner and is skipped,
            // since i + 1 must stay below the length.
            for (int i = 0; i + 1 < data.Length; i += 2)
                domain.SetData((string)data[i], data[i + 1]);
            domain.DoCallBack(f);
            // Null when the scenario noted nothing.
            return (string)domain.GetData("notes");
        }
        finally
        {
            // Unloaded even when f throws, so the domain and its statics never reach the next
            // test.
            AppDomain.Unload(domain);
        }
    }

    public static string TempDir()
    {
        // Only a path is made here; nothing creates the folder in this method.
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    public static void Note(string line)
    {
        // The first note concatenates onto null, which yields an empty string, so the notes carry
        // no prefix; each line ends with a newline.
        AppDomain.CurrentDomain.SetData("notes", AppDomain.CurrentDomain.GetData("notes") + line + "\n");
    }

    public static Action Note(Func<string> line)
    {
        // Deferred: the text is built when the User reaches this step, from the game's state at
        // that moment.
        return delegate { Note(line()); };
    }

    // The Player's options: the data folder and the server of this test, and those given.
    public static string[] Options(params string[] more)
    {
        // Given options come first, then the data folder, then the server's port when this domain
        // was given a server.
        List<string> options = new List<string>(more);
        options.AddRange(new string[] { "--data", (string)AppDomain.CurrentDomain.GetData("data") });
        ServerProcess server = (ServerProcess)AppDomain.CurrentDomain.GetData("server");
        if (server != null)
            options.AddRange(new string[] { "--server", "127.0.0.1:" + server.Port });
        return options.ToArray();
    }

    // The Player, as StartTest runs it, with the user's steps; its answers are noted at the end.
    public static void Play(string[] options, params object[] steps)
    {
        Player.Configure(options);
        StringWriter output = new StringWriter();
        // Run returns once the User's ReadLine gives null; all printed output is then noted as one
        // entry, which may span several lines.
        new Player(output).Run(new User(steps));
        if (output.ToString().Length > 0)
            Note(output.ToString());
    }

    // The game started on the Player's scene, without commands.
    public static void StartGame()
    {
        Player.Configure(new string[] { "--data", (string)AppDomain.CurrentDomain.GetData("data") });
        // The scene builder is set before the first scene loads; frames run until the lobby is
        // built, then one more.
        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.LoadScene(Scenes.First);
        while (!Scenes.LobbyBuilt)
            EngineHost.Frame();
        EngineHost.Frame();
    }

    public static string PopupText()
    {
        return GameObject.Find("G5_sistemPopup_txt").GetComponent<SpriteText>().Text;
    }

    public static Func<bool> On(Lobby screen)
    {
        // The screen is compared anew each time the condition is polled.
        return () => G5_OneLobby.inst.mCurLobby == screen;
    }

    public static Func<bool> Until(Func<bool> state)
    {
        // Returns the condition unchanged; it only makes a step read as a wait.
        return state;
    }

    // The user at the Player's input: a string is a typed command; a condition waits until the game
    // shows that state (read between frames; at most 30 seconds, else the input ends); an action is
    // done outside the game.
    public sealed class User : TextReader
    {
        /// <summary>
        /// Steps in the order given; anything that is neither string nor Action is cast to
        /// Func&lt;bool&gt; by ReadLine.
        /// </summary>
        readonly Queue<object> m_Steps;

        public User(object[] steps) { m_Steps = new Queue<object>(steps); }

        public override string ReadLine()
        {
            while (m_Steps.Count > 0)
            {
                object step = m_Steps.Dequeue();
                if (step is string)
                    return (string)step;
                if (step is Action)
                {
                    ((Action)step)();
                    // An action yields no input, so the same read goes on to the next step.
                    continue;
                }
                // Conditions are polled every 50 ms for up to 30 seconds.
                DateTime until = DateTime.Now.AddSeconds(30);
                while (!Holds((Func<bool>)step))
                {
                    if (DateTime.Now > until)
                    {
                        // Count is taken after the dequeue, so with three steps queued behind the
                        // condition the note reads "step 3 from the end".
                        Note("timed out before step " + m_Steps.Count + " from the end");
                        // Null ends the Player's input, so the remaining steps never run.
                        return null;
                    }
                    Thread.Sleep(50);
                }
            }
            // An empty queue is end of input.
            return null;
        }

        // The game changes its state on its own thread meanwhile, so a read can fail once.
        static bool Holds(Func<bool> state)
        {
            try
            {
                return state();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    // Set by one Player's run, awaited by another's.
    public sealed class Signal : MarshalByRefObject
    {
        /// <summary>
        /// Starts unset; once Set it stays set, so any later Wait returns at once.
        /// </summary>
        readonly ManualResetEvent m_Event = new ManualResetEvent(false);

        public void Set() { m_Event.Set(); }

        /// <summary>
        /// Waits at most 60 seconds and returns either way.
        /// </summary>
        public void Wait() { m_Event.WaitOne(60000); }
    }

    // The server stand-in as a process of its own, at free ports; Restart stops it and starts it
    // again at the same ports. It keeps what it printed.
    public sealed class ServerProcess : MarshalByRefObject, IDisposable
    {
        Process m_Process;
        /// <summary>
        /// Both are 0 for the first start; once parsed from the output they are passed again by
        /// Restart, which keeps the ports.
        /// </summary>
        public int Port, GamePort;
        /// <summary>
        /// Filled from the output reader's thread and read by the test, hence the locks.
        /// </summary>
        readonly List<string> Lines = new List<string>();

        public ServerProcess() { Start(); }

        void Start()
        {
            // The server runs under mono from the test's base directory.
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --rout-port {1} --game-port {2}",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer.exe"), Port, GamePort));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            ManualResetEvent listening = new ManualResetEvent(false);
            m_Process = new Process();
            m_Process.StartInfo = info;
            m_Process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                // Null marks the end of the output stream.
                if (e.Data == null)
                    return;
                lock (Lines)
                    Lines.Add(e.Data);
                // "routing server on 127.0.0.1:P, game server on 127.0.0.1:Q"
                if (e.Data.StartsWith("routing server on"))
                {
                    string[] words = e.Data.Split(':', ',');
                    Port = int.Parse(words[1]);
                    GamePort = int.Parse(words[3]);
                    listening.Set();
                }
            };
            m_Process.Start();
            // Reading must begin before the wait, as the port line arrives only through this
            // handler.
            m_Process.BeginOutputReadLine();
            // Waits up to 30 seconds for the port line and returns either way.
            listening.WaitOne(30000);
        }

        public void Restart()
        {
            // The old process is killed and awaited before the lines are cleared and a new one
            // starts on the same Port and GamePort.
            Dispose();
            lock (Lines)
                Lines.Clear();
            Start();
        }

        public bool Printed(string text)
        {
            lock (Lines)
                return Lines.Exists(line => line.Contains(text));
        }

        public void Dispose()
        {
            m_Process.Kill();
            m_Process.WaitForExit();
        }
    }
}
