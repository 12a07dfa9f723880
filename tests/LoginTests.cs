using Xunit;

public class LoginTests
{
    static string Replies(int loginResult)
    {
        return "{\"replies\":{"
            + "\"241/80\":[{\"id\":\"241/80\",\"body\":{\"result\":" + loginResult + ",\"uid\":42,\"sessionCode\":\"s\"}}]"
            + ",\"241/0\":[{\"id\":\"241/0\",\"body\":{\"servers\":[{\"id\":1,\"name\":\"One\",\"ip\":\"127.0.0.1\",\"port\":GAME_PORT,\"status\":1}],\"recommendServerIDs\":\"1\"}}]"
            + ",\"1/2\":[{\"id\":\"1/2\",\"body\":{\"success\":true}}]"
            + ",\"2/0\":[{\"id\":\"2/0\",\"body\":{\"result\":0}}]"
            + ",\"2/1\":[{\"id\":\"2/1\",\"body\":{\"success\":true,\"roles\":[{\"id\":42,\"name\":\"Tester\",\"teamLevel\":2,\"money\":777,\"crystal\":55}]}}]"
            + ",\"2/25\":[{\"id\":\"2/25\",\"body\":{\"groupId\":0,\"triggerList\":\"\",\"finishList\":\"\"}}]"
            + "}}";
    }

    static string PlayLogin(int loginResult)
    {
        return HostRun.Play(new ServerStandIn(Replies(loginResult)),
            "wait 1",
            "type UI Root/MJLoginWindow/Ipt_Account tester",
            "type UI Root/MJLoginWindow/Ipt_Password secret",
            "click UI Root/MJLoginWindow/Btn_Confirm",
            "wait 3",
            "click UI Root/GameLoginWindow/Btn_Login",
            "wait 5",
            "show");
    }

    [Fact]
    public void Logging_in_reaches_the_main_window_showing_the_players_values()
    {
        string screen = PlayLogin(0);

        Assert.Contains("UI Root/MainWindow/", screen);
        Assert.Contains("PlayerGroup/Lbl_Name: Tester", screen);
        Assert.Contains("PlayerGroup/Lbl_Lv: 2", screen);
        Assert.Contains("Container_Main/Gold/Lbl_Value: 777", screen);
        Assert.Contains("Container_Main/Crystal/Lbl_Value: 55", screen);
    }

    [Fact]
    public void A_login_the_server_refuses_shows_the_prompt_and_opens_no_main_window()
    {
        string screen = PlayLogin(5);

        Assert.Contains("UI Root/SystemPromptWindow/", screen);
        Assert.DoesNotContain("UI Root/MainWindow/", screen);
    }
}
