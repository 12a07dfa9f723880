using Xunit;

/// <summary>
/// Guild war, its finals and the rest of the mines (jobs 16-18), played from the main window
/// against the replies in stubs/GameServer/replies/guild.json (a level-20 guild member) and guild2.json.
/// </summary>
public class Guild2Tests
{
    static HostRun WarScreen()
    {
        HostRun game = HostRun.LoggedIn("guild", "guild2");
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild");
        game.ShowWhen("UI Root/GuildStageWindow/Btn_War");
        game.Do("click UI Root/GuildStageWindow/Btn_War");
        game.ShowWhen("GuildWarWindow/UIGrid/1/Lbl_Name");
        return game;
    }

    [Fact]
    public void A_held_stronghold_shows_its_defender_and_health_and_its_fight_joins_the_queue()
    {
        using (HostRun game = WarScreen())
        {
            game.Do("click UI Root/GuildWarWindow/UIGrid/0");
            string screen = game.ShowWhen("UI Root/GuildPlunderPrepareWindow/");
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Title: North Fort(20points)", screen);
            Assert.Contains("Container_Defend/Lbl_Name: Ironhide", screen);
            // Cards at full health, half and dead: (1 + 0.5 + 0) / 3.
            Assert.Contains("Container_Defend/UIPrg_Hp/Lbl_Content: 50.00 %", screen);
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Reward: Reward x1000", screen);
            Assert.Contains("UIGrid/00000001/Lbl_Score: 480 points", screen);
            Assert.Contains("UISv_Rank/Lbl_Info: Held by Dawn Riders(1)", screen);

            game.Do("click UI Root/GuildPlunderPrepareWindow/Btn_Fight");
            game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            screen = game.ShowWhen("UI Root/GuildLineUpWindow/");
            Assert.Contains("GuildLineUpWindow/Lbl_MasterGuild: 1 ahead of you", screen);
            Assert.Contains("UIGrid/1/Lbl_Name: Newcomer", screen);

            game.Do("click UI Root/GuildLineUpWindow/Btn_Leave");
            game.Do("wait 1");
            Assert.DoesNotContain("UI Root/GuildLineUpWindow/", game.Show());
        }
    }

    [Fact]
    public void An_empty_stronghold_shows_no_defender_and_ranks_the_guilds_by_damage()
    {
        using (HostRun game = WarScreen())
        {
            game.Do("click UI Root/GuildWarWindow/UIGrid/1");
            string screen = game.ShowWhen("UI Root/GuildPlunderPrepareWindow/");
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Title: South Fort(10points)", screen);
            Assert.DoesNotContain("Container_Defend/", screen);
            Assert.Contains("UIGrid/00000001/Lbl_Score: 480 damage", screen);
            Assert.Contains("UISv_Rank/Lbl_Info: Rank 2", screen);
        }
    }
}
