/*
 * Fights story levels from the chapter list with the fights reply set and checks wins, losses,
 * taps on the ground and skill casts through the screen and the log. FightLevel walks from the
 * main window's chapter button through the level list, the level info and the team window into
 * combat, returning the combat screen once its pause button shows. Row 0 is a level the team wins
 * and row 1 one it loses, so each test picks its outcome by row.
 */
using Xunit;

public class FightsTests
{
    /// <summary>
    /// Every step awaits the button it is about to click, so the returned screen is always the
    /// running combat.
    /// </summary>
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
            // Combat starts with no gold picked up yet.
            Assert.Contains("UI Root/CombatWindow/Money/Lbl_Money: 0", FightLevel(game, 0));
            Assert.Equal("Fight committed: level 10101 won, score 3", game.LogWhen("Fight committed"));
            // The begin's answer spends the level's 6 energy, the commit's gives gold and exp.
            string city = game.ShowWhen("Container_Main/Gold/Lbl_Value: 5100");
            Assert.DoesNotContain("UI Root/LoseWindow/", city);
            Assert.Contains("UI Root/MainWindow/Btn_GuanQia", city);
            // Energy ends at 54/62, which is 60 before the fight less the level's 6.
            Assert.Contains("Container_Main/Strength/Lbl_Value: 54/62", city);
            Assert.Contains("Container_Main/Pgb_Exp/Lbl_Percent: 8 %", city);
        }
    }

    [Fact]
    public void A_story_level_against_a_stronger_boss_is_lost_and_shows_the_lose_window()
    {
        using (HostRun game = HostRun.LoggedIn("fights"))
        {
            FightLevel(game, 1);
            // The lose window's return button marks the end of the lost fight.
            string screen = game.ShowWhen("UI Root/LoseWindow/Container_Btn/Btn_Return");

            Assert.Equal("Fight committed: level 10102 lost, score 0", game.LogWhen("Fight committed"));
            // The stronger boss gathers the rage for its active skill and casts it.
            Assert.Contains("Ogre Warlord casts Ground Slam", game.LogWhen(" casts "));
            Assert.DoesNotContain("UI Root/MainWindow/", screen);
            // The damage button opens the per-card damage list, headed by the leader.
            game.Do("click UI Root/LoseWindow/Container_Btn/Btn_Damage");
            Assert.Contains("UI Root/ElementDamageWindow/UIGrid/0/Lbl_Name: Ares", game.ShowWhen("UI Root/ElementDamageWindow/UIGrid/1/Lbl_Damage"));
        }
    }

    [Fact]
    public void A_tap_on_the_ground_in_a_fight_moves_the_leader_there()
    {
        using (HostRun game = HostRun.LoggedIn("fights"))
        {
            FightLevel(game, 1);
            // The tap's ground coordinates come back in the log with one decimal each.
            game.Do("tap 3 -4.5");

            Assert.Contains("moves to (3.0, -4.5)", game.LogWhen("The leader "));
        }
    }

    [Fact]
    public void A_skill_button_clicked_with_a_full_energy_bar_casts_the_cards_active_skill()
    {
        using (HostRun game = HostRun.LoggedIn("fights"))
        {
            FightLevel(game, 0);
            // The fourth skill button is pressed during the winning level's fight, and the log
            // names the card's active skill.
            game.Do("click UI Root/CombatWindow/Grid_Skill/Btn_Skill_4");

            Assert.Equal("Ares casts Fire Slash", game.LogWhen(" casts "));
        }
    }
}
