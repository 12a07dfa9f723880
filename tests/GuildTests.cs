using Xunit;

/// <summary>
/// Guild, guild war, finals, mines and tower defence (jobs 15-19), played from the main window
/// against the replies in stubs/GameServer/replies/guild.json.
/// </summary>
public class GuildTests
{
    const string GuildButton = "click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild";

    [Fact]
    public void The_guild_button_opens_the_home_page_with_members_and_the_ranking()
    {
        using (HostRun game = HostRun.LoggedIn("guild"))
        {
            game.Do(GuildButton);
            string screen = game.ShowWhen("Lbl_Name: Greywolf");

            Assert.Contains("GuildInfor/Lbl_GuildName: Iron Wolves Lv.1", screen);
            Assert.Contains("GuildInfor/Lbl_GuildMemNum: 2/25", screen);
            Assert.Contains("UIPrg_Level/Lbl_Content: 300/1000", screen);
            Assert.Contains("/Lbl_Job: President", screen);

            game.Do("click UI Root/GuildInfoWindow/GuildInfor/Btn_Check");
            screen = game.ShowWhen("Lbl_PlayerName: Dawn Riders");
            Assert.Contains("Lbl_GuildMemNum: 33/35", screen);
        }
    }

    [Fact]
    public void Leaving_the_guild_asks_first_and_goes_back_to_the_city()
    {
        using (HostRun game = HostRun.LoggedIn("guild"))
        {
            game.Do(GuildButton);
            game.ShowWhen("GuildNotice/Panel/UIGrid/Btn_Out");
            game.Do("click UI Root/GuildInfoWindow/GuildNotice/Panel/UIGrid/Btn_Out");
            Assert.Contains("SystemPromptWindow/Lbl_Content: Leave the guild?", game.ShowWhen("UI Root/SystemPromptWindow/"));

            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            string screen = game.ShowWhen("UI Root/MainWindow/");
            Assert.DoesNotContain("UI Root/GuildInfoWindow/", screen);
        }
    }
}
