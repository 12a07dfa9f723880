/*
 * Plays the challenge hub's modes and the main window's boss levels against the fights and fights2
 * reply sets: the exp and gold trials, pausing, element levels, the chapters' elite tab, the
 * endless tower and the world boss. Most tests start from Challenge, which logs in and opens one
 * container of the challenge hub, then hands the open run to the caller's using block for
 * disposal. A fight's outcome is read from the log through LogWhen, whose returned "Fight
 * committed" line holds the level id, won or lost and the score. Screens come from ShowWhen, as in
 * the other tests.
 */
using Xunit;

public class Fights2Tests
{
    /// <summary>
    /// Logs in with both fight reply sets, opens the challenge hub and clicks the named container
    /// once it shows; the caller owns the returned run and must dispose it.
    /// </summary>
    static HostRun Challenge(string container)
    {
        HostRun game = HostRun.LoggedIn("fights", "fights2");
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
        game.ShowWhen("UI Root/ChallengeWindow/UISv_Select/Panel/" + container);
        game.Do("click UI Root/ChallengeWindow/UISv_Select/Panel/" + container);
        return game;
    }

    [Fact]
    public void The_exp_trial_scores_each_kill_by_the_monster_card_exp_and_is_won_back_to_the_city()
    {
        using (HostRun game = Challenge("Container_Trial"))
        {
            // The exp trial shows two tries left before its fight button is clicked.
            Assert.Contains("UI Root/TrialSelectWindow/Container_Exp/Lbl_Times: Tries left: 2", game.ShowWhen("Container_Exp/Lbl_Times"));
            game.Do("click UI Root/TrialSelectWindow/Container_Exp/Btn_Fight");

            // Each of the two monsters killed scores its card's 10 exp.
            game.ShowWhen("UI Root/CombatWindow/Lbl_Score");
            Assert.Equal("Fight committed: level 60001 won, score 20", game.LogWhen("Fight committed"));
            // Once the fight ends the run comes back to the main window, and no combat window is
            // left in that dump.
            Assert.DoesNotContain("UI Root/CombatWindow/", game.ShowWhen("UI Root/MainWindow/Btn_GuanQia"));
        }
    }

    [Fact]
    public void The_gold_trial_counts_down_its_time_and_scores_the_damage_to_its_chests()
    {
        using (HostRun game = Challenge("Container_Trial"))
        {
            game.ShowWhen("Container_Gold/Btn_Fight");
            game.Do("click UI Root/TrialSelectWindow/Container_Gold/Btn_Fight");
            // The score label's title reads Damage on the gold trial, where the exp trial scores
            // kills.
            string screen = game.ShowWhen("UI Root/CombatWindow/Lbl_Score/Lbl_Title: Damage");
            // The clock starts from the trial's minute; the score committed is the damage dealt.
            Assert.Matches(@"CombatWindow/Lbl_Time: 00:(01:00|00:[0-5]\d)", screen);
            string committed = game.LogWhen("Fight committed");
            // The damage dealt is not fixed, so the pattern only asks for a positive whole number
            // with no leading zero.
            Assert.Matches(@"^Fight committed: level 60002 won, score [1-9]\d*$", committed);
            // The commit's answer adds the trial's gold (340) to the bar's 5000.
            Assert.DoesNotContain("UI Root/CombatWindow/", game.ShowWhen("Container_Main/Gold/Lbl_Value: 5340"));
        }
    }

    [Fact]
    public void A_paused_fight_stands_still_until_it_goes_on_and_can_be_left_for_the_city()
    {
        using (HostRun game = HostRun.LoggedIn("fights", "fights2"))
        {
            game.Do("click UI Root/MainWindow/Btn_Boss");
            game.ShowWhen("UI Root/BossLevelWindow/UIGrid/0");
            game.Do("click UI Root/BossLevelWindow/UIGrid/0");
            game.ShowWhen("Container_Boss/Container_Shade/Lbl_BloodValue");
            game.Do("click UI Root/CombatWindow/Btn_Pause");
            // The life value line is cut out of the paused screen; '.' stops at the line end, so
            // only that line is kept, and TrimEnd below drops any trailing carriage return it
            // took.
            string paused = System.Text.RegularExpressions.Regex.Match(game.ShowWhen("UI Root/PauseWindow/Btn_Continue"), "Lbl_BloodValue: .*").Value;
            // After three seconds of pause the same line must still be on screen, showing the
            // boss's life has not moved.
            game.Do("wait 3");

            Assert.Matches(@"^Lbl_BloodValue: \d+/5000$", paused.TrimEnd());
            Assert.Contains(paused, game.Show());
            game.Do("click UI Root/PauseWindow/Btn_Continue");
            // Continuing lets the fight run until that exact life value is gone from the screen.
            game.ShowWhenGone(paused);
            game.Do("click UI Root/CombatWindow/Btn_Pause");
            game.ShowWhen("UI Root/PauseWindow/Btn_Leave");
            game.Do("click UI Root/PauseWindow/Btn_Leave");
            // A second pause offers Leave, which ends the fight and returns to the main window.
            Assert.DoesNotContain("UI Root/CombatWindow/", game.ShowWhen("UI Root/MainWindow/Btn_GuanQia"));
        }
    }

    [Fact]
    public void An_element_level_from_the_challenge_hub_opens_its_level_to_fight()
    {
        using (HostRun game = Challenge("Container_Element"))
        {
            game.ShowWhen("UI Root/ElementSelectWindow/UIGrid/0");
            game.Do("click UI Root/ElementSelectWindow/UIGrid/0");
            Assert.Contains("UI Root/LevelInfoWindow/Lbl_Name: Earth Shrine", game.ShowWhen("UI Root/LevelInfoWindow/Btn_Fight"));
        }
    }

    [Fact]
    public void The_chapters_elite_tab_lists_its_levels_with_their_stars()
    {
        using (HostRun game = HostRun.LoggedIn("fights", "fights2"))
        {
            game.Do("click UI Root/MainWindow/Btn_GuanQia");
            game.ShowWhen("UI Root/RiskLevelsWindow/Btn_Elite");
            game.Do("click UI Root/RiskLevelsWindow/Btn_Elite");
            string levels = game.ShowWhen("UI Root/RiskLevelsWindow/UIGrid/0/Lbl_Name: 1-1 Elite");
            // The elite tab lists level 1-1 with its one star.
            Assert.Contains("UI Root/RiskLevelsWindow/UIGrid/0/Lbl_Star: 1", levels);
        }
    }

    [Fact]
    public void The_endless_tower_shows_the_floor_reached_and_a_hunt_floor_is_fought_on_its_clock()
    {
        using (HostRun game = Challenge("Container_ClimbTower"))
        {
            string tower = game.ShowWhen("UI Root/ClimbTowerInforWindow/Lbl_Level");
            // The tower window shows the best floor reached and the player's rank.
            Assert.Contains("UI Root/ClimbTowerInforWindow/Lbl_Level: Best: floor 2", tower);
            Assert.Contains("UI Root/ClimbTowerInforWindow/Lbl_Rank: 57", tower);

            game.Do("click UI Root/ClimbTowerInforWindow/UIGrid/0");
            // The first floor starts a combat whose clock begins with 00:0, the prefix awaited
            // before its win condition is read.
            string floor = game.ShowWhen("UI Root/CombatWindow/Lbl_Time: 00:0");
            Assert.Contains("UI Root/CombatWindow/Condition/Lbl_Condition1: Win within 120 s", floor);
            Assert.Equal("Fight committed: level 101 won, score 3", game.LogWhen("Fight committed"));
        }
    }

    [Fact]
    public void A_boss_level_from_the_main_window_shows_the_boss_life_bar_and_is_won_when_the_boss_falls()
    {
        using (HostRun game = HostRun.LoggedIn("fights", "fights2"))
        {
            game.Do("click UI Root/MainWindow/Btn_Boss");
            Assert.Contains("UI Root/BossLevelWindow/UIGrid/0/Lbl_Name: Goblin King", game.ShowWhen("UI Root/BossLevelWindow/UIGrid/0"));
            game.Do("click UI Root/BossLevelWindow/UIGrid/0");
            string fight = game.ShowWhen("UI Root/CombatWindow/Container_Boss/Lbl_BossName: Goblin King");

            Assert.Contains("UI Root/CombatWindow/Container_Boss/Lbl_LV: Lv.5", fight);
            // The boss's life bar shows 5000 as its maximum, the same figure the pause test
            // matches.
            Assert.Contains("/5000", fight);
            Assert.Equal("Fight committed: level 1 won, score 3", game.LogWhen("Fight committed"));
        }
    }

    [Fact]
    public void The_world_boss_is_fought_from_its_screen_with_the_damage_rank_and_ends_on_its_end_window()
    {
        using (HostRun game = Challenge("Container_WorldBoss"))
        {
            Assert.Contains("UI Root/WorldBossWindow/Lbl_Level: Lv.5", game.ShowWhen("UI Root/WorldBossWindow/Btn_Fight"));
            game.Do("click UI Root/WorldBossWindow/Btn_Fight");

            // 7/21's own damage of the boss's health at grade 5 (20000 + 4 x 80).
            game.ShowWhen("Container_RankPlayer/Lbl_Atk: 25.00%");
            // The over-fight button is clicked only once its line carries the [button] marker.
            game.ShowWhen("UI Root/CombatWindow/Btn_OverFight [button]");
            game.Do("click UI Root/CombatWindow/Btn_OverFight");
            // The end window gives the player's damage rank, 2, and Return then leads back to the
            // city.
            Assert.Contains("UI Root/WorldBossEndWindow/Lbl_Rank: Rank: 2", game.ShowWhen("UI Root/WorldBossEndWindow/Lbl_Damage"));
            game.Do("click UI Root/WorldBossEndWindow/Btn_Return");
            Assert.DoesNotContain("UI Root/CombatWindow/", game.ShowWhen("UI Root/MainWindow/Btn_GuanQia"));
        }
    }
}
