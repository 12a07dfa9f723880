using Xunit;

public class LoginTests
{
    [Fact]
    public void Logging_in_reaches_the_main_window_showing_the_players_values()
    {
        using (HostRun game = HostRun.LoggedIn())
        {
            string screen = game.Show();

            Assert.Contains("PlayerGroup/Lbl_Name: Newcomer", screen);
            Assert.Contains("PlayerGroup/Lbl_Lv: 1", screen);
            Assert.Contains("Container_Main/Gold/Lbl_Value: 5000", screen);
            Assert.Contains("Container_Main/Crystal/Lbl_Value: 120", screen);
        }
    }

    [Fact]
    public void A_login_the_server_refuses_shows_the_prompt_and_opens_no_main_window()
    {
        string refused = "{\"replies\":{\"241/80\":[{\"id\":\"241/80\",\"body\":{\"result\":5}}]}}";
        using (HostRun game = new HostRun(new ServerStandIn("login", refused)))
        {
            game.EnterAccount();
            string screen = game.ShowWhen("UI Root/SystemPromptWindow/");

            // Result 5 is a banned account; the prompt gives that reason.
            Assert.Matches("UI Root/SystemPromptWindow/Lbl_Content: .*banned", screen);
            Assert.DoesNotContain("UI Root/MainWindow/", screen);
        }
    }
}
