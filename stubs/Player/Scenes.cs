// Stand-in for the game's two Unity scenes, which are not in the tree: the first scene (the object with
// G5_Loading, which loads _G5_onelobby) and _G5_onelobby, built as their Inspector would have set them up:
// the objects the game finds before it creates any prefab (jobs-and-data.md §1.2). Own code, written from
// the objects and values the game reads.
using UnityEngine;

public static class Scenes
{
    public const string First = "first";
    public const string Lobby = "_G5_onelobby";

    // The Player's setting: the routing server that ServerScript points at.
    public static string ServerIp = "127.0.0.1";
    public static int ServerPort = 10001;

    // True once _G5_onelobby has been built.
    public static bool LobbyBuilt;

    // EngineHost's scene builder.
    public static void Build(string name)
    {
        if (name == First)
        {
            Make("G5_Loading", null).AddComponent<G5_Loading>();
            return;
        }
        if (name != Lobby)
        {
            Debug.LogError("No scene named " + name);
            return;
        }

        // Its Start indexes the dialog names with mCurLobby, which the scene set to LOGIN.
        G5_OneLobby lobby = Make("G5_OneLobby", null).AddComponent<G5_OneLobby>();
        lobby.mCurLobby = G5_OneLobby.E_LOBBY_TYPE.LOGIN;

        // The board's origin, the copied debug settings and the routing server's address.
        GameObject script = Make("G5_Script", null);
        script.AddComponent<Util>();
        ServerScript server = script.AddComponent<ServerScript>();
        server.IP_Type = ServerScript.eType.CUSTOM;
        server.RoutingServer_IP = ServerIp;
        server.RoutingServer_Port = ServerPort;

        // The lobby's UI camera and the play camera, which holds the play panel and sees the 10x8 board
        // (it reaches left and down from G5_Script) with the game's panel at its right.
        GameObject gui = Make("0GUI", null);
        Make("G5_ScrollCamera", gui).AddComponent<Camera>();
        GameObject play = Make("G5_Play_Main_Camera", null);
        play.transform.position = new Vector3(-5.25f, -5.25f, -10f);
        play.AddComponent<Camera>().orthographicSize = 7f;
        play.AddComponent<G5_PlayCamera>();
        Make("UIpanalmgr_play", play).transform.localPosition = new Vector3(0f, 0f, 10f);

        // The lobby's panel manager and the bottom menu: its button, the "!" marks and the menu
        // background with the shortcut buttons. The marks stand beside the background, not in it:
        // the menu button shows the background whole, and only RefreshExclmataionMark sets them.
        GameObject panels = Make("UIpanalmgr", gui);
        panels.AddComponent<UIPanelManager>();
        Make("G5_main_ui_backGround", gui).AddComponent<PackedSprite>();
        Make("G5_play_back", null).AddComponent<PackedSprite>();
        GameObject sub = Make("G5_common_ui_sub", panels);
        GameObject subButton = Make("G5_common_ui_bt_sub", panels);
        subButton.AddComponent<UIButton>();
        Make("G5_common_ui_bt_sub_alram", subButton).AddComponent<PackedSprite>();
        GameObject back = Make("G5_main_ui_bt_img_back", sub);
        back.AddComponent<PackedSprite>();
        foreach (string shortcut in new string[] { "coin", "guide", "setting", "gift", "emb", "joy", "rank" })
            Make("G5_main_ui_bt_sub_" + shortcut, back).AddComponent<UIButton>();
        foreach (string mark in new string[] { "emb", "joy", "gift" })
            Make("G5_main_ui_bt_sub_" + mark + "_alram", sub).AddComponent<PackedSprite>();

        // The board's blocks, boards and layers, which the game makes and names (G5_Global's field names)
        // and looks up by name, a missing one meaning an empty cell.
        EngineHost.RunTimeNames = new string[] { "Fd_Block", "Fd_Board", "Fd_Layer" };

        // Music, the parents of the board's objects, and the debug overlay.
        Make("g5_bbgm_wait", null).AddComponent<AudioSource>();
        Make("g5_bgm_map1", null).AddComponent<AudioSource>();
        Make("Mgr_Block", null);
        Make("Mgr_Board", null);
        Make("Mgr_Layer", null);
        Make("Mgr_Spare", null);
        Make("debug_message", null).AddComponent<DebugMessage>();
        LobbyBuilt = true;
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject();
        go.name = name;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }
}
