using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The login job: the client's login screen and G5_NetMgr, driven frame by frame, log
// member 1 in through the routing and game server stand-in on loopback. Server and client each run
// in an application domain of their own, because the game loads its tables once per domain
// (DataManager.Init).
public class GameServerLoginTest
{
    [Fact]
    public void F1LogsInThroughTheWholeChain()
    {
        AppDomain server = AppDomain.CreateDomain("server", null, AppDomain.CurrentDomain.SetupInformation);
        AppDomain client = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            server.DoCallBack(StartServer);
            client.SetData("port", server.GetData("port"));
            client.DoCallBack(LogIn);
            Assert.Equal("SELECT_ADDRESS, emblem pages 4, joypot login True, new True, uid 1, coin 30, darts 1", client.GetData("result"));
        }
        finally
        {
            AppDomain.Unload(client);
            AppDomain.Unload(server);
        }
    }

    internal static void StartServer()
    {
        GameServer server = new GameServer();
        server.RoutPort = 0;
        server.GamePort = 0;
        server.Start();
        AppDomain.CurrentDomain.SetData("port", server.RoutPort);
    }

    static void LogIn()
    {
        GameObject script = new GameObject();
        script.name = "G5_Script";
        ServerScript address = script.AddComponent<ServerScript>();
        address.RoutingServer_IP = "127.0.0.1";
        address.RoutingServer_Port = (int)AppDomain.CurrentDomain.GetData("port");
        Util util = script.AddComponent<Util>();
        util.IsLoging = true;
        util.IsLogToFile = false;
        new GameObject().AddComponent<G5_OneLobby>();
        EngineHost.IsEditor = true;
        // A save folder of its own: no saved member logs in by itself.
        EngineHost.DataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        EngineHost.Frame();
        G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.LOGIN);
        EngineHost.Frame();

        EngineHost.KeyUp(KeyCode.F1);
        DateTime until = DateTime.Now.AddSeconds(G5_NetMgr.MAX_DELAY_TO_CONNECT_SUCCESS);
        while (G5_OneLobby.inst.mCurLobby == G5_OneLobby.E_LOBBY_TYPE.LOGIN && DateTime.Now < until)
        {
            EngineHost.Frame();
            Thread.Sleep(5);
        }
        // The login screen leaves once every emblem page and the joypot chain up to the care date
        // (20055) have answered: a new character, with the 30 coins the server added and its first
        // dart, picks its region first.
        AppDomain.CurrentDomain.SetData("result", string.Format("{0}, emblem pages {1}, joypot login {2}, new {3}, uid {4}, coin {5}, darts {6}",
            G5_OneLobby.inst.mCurLobby, ST<G5_NetMgr>.inst().mCurEmbPage, ST<JoyNetMgr>.inst().mIsLogin,
            GlobalMyInfo.m_IsConnect_MakeCharacter, GlobalMyInfo.m_UID, GlobalMyInfo.m_nCoin, GlobalMyInfo.mDartCount));
        ST<G5_NetMgr>.inst().DisConnectGameServer(0);
        KeepAliver.Quit("test end");
        Directory.Delete(EngineHost.DataPath, true);
    }
}
