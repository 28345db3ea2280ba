using System;
using System.IO;
using Xunit;

// The start: the Player's own scenes and typed commands take a user from the login screen
// offline to the main lobby, on to the options and back with Escape, as the history says. The Player
// runs in an application domain of its own, because the engine and the game keep their state in statics.
public class PlayerStartTest
{
    [Fact]
    public void OfflineToTheMainLobbyThenEscapeFromOptionsGoesBack()
    {
        AppDomain domain = AppDomain.CreateDomain("player", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.DoCallBack(Play);
            string[] shows = ((string)domain.GetData("output")).Split(new string[] { "show:" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(4, shows.Length);
            Assert.Contains("G5_loginPage2_ui_bt_login (240, 160) button", shows[0]);
            Assert.Contains("G5_loginPage2_ui_bt_offline (240, 160) button", shows[0]);
            Assert.Contains("G5_main_ui_bt_adv (240, 160) button", shows[1]);
            Assert.Contains("G5_grademoney_ui_txt_lv (240, 160) \"Lv.1\"", shows[1]);
            Assert.Contains("G5_grademoney_ui_txt_coin (240, 160) \"0\"", shows[1]);
            Assert.Contains("G5_grademoney_ui_txt_cash (240, 160) \"0\"", shows[1]);
            Assert.DoesNotContain("G5_login", shows[1]);
            Assert.Contains("G5_option_ui_bt_prevScene (240, 160) button", shows[2]);
            Assert.DoesNotContain("G5_main_ui_bt_adv", shows[2]);
            Assert.Contains("G5_main_ui_bt_adv (240, 160) button", shows[3]);
            Assert.DoesNotContain("G5_option", shows[3]);
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    static void Play()
    {
        // A save folder of its own: no saved member logs in by itself.
        string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Player.Configure(new string[] { "--data", data });
        StringWriter output = new StringWriter();
        new Player(output).Run(new StringReader(string.Join("\n", new string[] {
            "show G5_login",
            "click G5_loginPage2_ui_bt_offline",
            "click G5_sistemPopup_ui_bt_ok",
            "show G5_",
            "click G5_common_ui_bt_sub",
            "click G5_main_ui_bt_sub_setting",
            "wait 1",
            "show G5_",
            "key Escape",
            "wait 1",
            "show G5_" })));
        AppDomain.CurrentDomain.SetData("output", output.ToString());
        Directory.Delete(data, true);
    }
}
