/*
 * Drives the login flow through HostRun against a ServerStandIn reply set and checks the screen
 * text, which lists each shown label as a path with its value, so the asserts match 'path: value'
 * fragments. One test reads the loading percentage twice and compares the readings, and another
 * feeds a refusing reply and checks that a prompt appears instead of the main window.
 */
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
    public void The_loading_window_counts_the_tables_up_with_its_text()
    {
        const string progress = "UIPrg_LoadingProgress/Lbl_Content: ";
        using (HostRun game = new HostRun(new ServerStandIn("login")))
        {
            string first = game.ShowWhen(progress);
            // The second reading, taken after a 0.1 wait, must show a strictly higher percentage;
            // an equal value fails the test.
            game.Do("wait 0.1");
            string later = game.Show();

            Assert.Contains("UI Root/EnterGameWindow/Group_ProcessInfo/Lbl_Loading: Loading", first);
            Assert.True(Percent(later, progress) > Percent(first, progress));
        }
    }

    static int Percent(string screen, string label)
    {
        // Takes the text right after the label and parses everything up to the first '%' as an
        // int, so 'Lbl_Content: 40%' gives 40; int.Parse throws if anything but digits comes
        // before the sign.
        string rest = screen.Substring(screen.IndexOf(label) + label.Length);
        return int.Parse(rest.Substring(0, rest.IndexOf('%')));
    }

    [Fact]
    public void A_login_the_server_refuses_shows_the_prompt_and_opens_no_main_window()
    {
        string refused = "{\"replies\":{\"241/80\":[{\"id\":\"241/80\",\"body\":{\"result\":5}}]}}";
        using (HostRun game = new HostRun(new ServerStandIn("login", refused)))
        {
            // The account is entered so that the login request goes out; ShowWhen then waits for
            // the prompt window.
            game.EnterAccount();
            string screen = game.ShowWhen("UI Root/SystemPromptWindow/");

            // Result 5 is a banned account; the prompt gives that reason.
            Assert.Matches("UI Root/SystemPromptWindow/Lbl_Content: .*banned", screen);
            Assert.DoesNotContain("UI Root/MainWindow/", screen);
        }
    }
}
