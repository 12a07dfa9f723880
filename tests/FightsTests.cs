using Xunit;

public class FightsTests
{
    static string FightLevel(HostRun game, int row)
    {
        game.Do("click UI Root/MainWindow/Btn_GuanQia");
        game.ShowWhen("UI Root/RiskLevelsWindow/UIGrid/" + row);
        game.Do("click UI Root/RiskLevelsWindow/UIGrid/" + row);
        game.ShowWhen("UI Root/LevelInfoWindow/Btn_Fight");
        game.Do("click UI Root/LevelInfoWindow/Btn_Fight");
        game.ShowWhen("UI Root/CardTeamWindow/Btn_Fight");
        game.Do("click UI Root/CardTeamWindow/Btn_Fight");
        return game.ShowWhen("UI Root/CombatWindow/Btn_Pause");
    }

    [Fact]
    public void A_story_level_the_team_outfights_is_won_and_leads_back_to_the_city()
    {
        using (HostRun game = HostRun.LoggedIn("fights"))
        {
            Assert.Contains("UI Root/CombatWindow/Money/Lbl_Money: 0", FightLevel(game, 0));
            Assert.Equal("Fight committed: level 10101 won, score 3", game.LogWhen("Fight committed"));
            Assert.DoesNotContain("UI Root/LoseWindow/", game.ShowWhen("UI Root/MainWindow/Btn_GuanQia"));
        }
    }

    [Fact]
    public void A_story_level_against_a_stronger_boss_is_lost_and_shows_the_lose_window()
    {
        using (HostRun game = HostRun.LoggedIn("fights"))
        {
            FightLevel(game, 1);
            string screen = game.ShowWhen("UI Root/LoseWindow/Container_Btn/Btn_Return");

            Assert.Equal("Fight committed: level 10102 lost, score 0", game.LogWhen("Fight committed"));
            Assert.DoesNotContain("UI Root/MainWindow/", screen);
        }
    }
}
