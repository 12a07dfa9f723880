/*
 * Plays the guild's war, its finals and the mine's dig purchase from the main window against the
 * guild and guild2 reply sets, adding fights and other named sets where a fight or a set outcome
 * is needed. WarScreen and Battlefield build the list of reply set names, log in, and open the war
 * list or the finals battlefield, returning the open run for the test's using block to dispose.
 * Fight starts a stronghold fight from the prepare window and confirms its prompt. Results are
 * read from the screen text and from the log's sound line, where ui_fight_lose marks a lost fight.
 */
using Xunit;

/// <summary>
/// Guild war, its finals and the rest of the mines, played from the main window
/// against the replies in stubs/GameServer/replies/guild.json (a level-20 guild member) and guild2.json.
/// </summary>
public class Guild2Tests
{
    /// <summary>
    /// Puts guild, guild2 and fights first and appends the extras after them, so with no extras the
    /// list has exactly three names; it returns on the war list once the second stronghold row's
    /// name is shown.
    /// </summary>
    static HostRun WarScreen(params string[] more)
    {
        string[] replies = new string[3 + more.Length];
        replies[0] = "guild";
        replies[1] = "guild2";
        replies[2] = "fights";
        more.CopyTo(replies, 3);
        HostRun game = HostRun.LoggedIn(replies);
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild");
        game.ShowWhen("UI Root/GuildStageWindow/Btn_War");
        game.Do("click UI Root/GuildStageWindow/Btn_War");
        game.ShowWhen("GuildWarWindow/UIGrid/1/Lbl_Name");
        return game;
    }

    static void Fight(HostRun game)
    {
        // Expects the prepare window to be open, and accepts the confirmation prompt that its
        // fight button brings up.
        game.Do("click UI Root/GuildPlunderPrepareWindow/Btn_Fight");
        game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
        game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
    }

    [Fact]
    public void A_held_stronghold_shows_its_defender_and_health_and_its_plunder_lost_shows_the_loss_with_the_prizes()
    {
        using (HostRun game = WarScreen())
        {
            // Row 0 of the war list is the held stronghold, row 1 the empty one.
            game.Do("click UI Root/GuildWarWindow/UIGrid/0");
            string screen = game.ShowWhen("UI Root/GuildPlunderPrepareWindow/");
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Title: North Fort(20points)", screen);
            Assert.Contains("Container_Defend/Lbl_Name: Ironhide", screen);
            // Cards at full health, half and dead: (1 + 0.5 + 0) / 3.
            Assert.Contains("Container_Defend/UIPrg_Hp/Lbl_Content: 50.00 %", screen);
            // The prepare window shows the stronghold's reward, its guild ranking in points and
            // the guild holding it.
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Reward: Reward x1000", screen);
            Assert.Contains("UIGrid/00000001/Lbl_Score: 480 points", screen);
            Assert.Contains("UISv_Rank/Lbl_Info: Held by Dawn Riders(1)", screen);

            Fight(game);
            // The fight opens the arena combat with the defender named as the opponent.
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Ironhide", game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName"));
            screen = game.ShowWhen("UI Root/ArenaResultWindow/Lbl_Donate/Lbl_Donate");
            // Against Ironhide's team the plunder is lost, and the commit's answer shows a loss.
            Assert.Equal("Sound ui_fight_lose", game.LogWhen("Sound ui_fight_"));
            // The donation is the commit's prizes of uniform 13 (10; the 200 gold is not counted).
            Assert.Contains("ArenaResultWindow/Lbl_Donate/Lbl_Donate: 10", screen);
            Assert.Contains("ArenaResultWindow/Lbl_Donate/Lbl_Activity: 10", screen);
            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Ironhide", screen);
        }
    }

    [Fact]
    public void A_plunder_won_after_a_boss_floor_of_the_endless_tower_ends_on_its_result()
    {
        // With guildwin among the reply sets the plunder ends won, paying a donation of 30 where
        // the lost plunder pays 10.
        using (HostRun game = HostRun.LoggedIn("guild", "guild2", "fights", "fights2", "guildwin"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
            game.ShowWhen("UI Root/ChallengeWindow/UISv_Select/Panel/Container_ClimbTower");
            game.Do("click UI Root/ChallengeWindow/UISv_Select/Panel/Container_ClimbTower");
            game.ShowWhen("UI Root/ClimbTowerInforWindow/UIGrid/1/Lbl_Name: 1-2 Goblin Camp");
            game.Do("click UI Root/ClimbTowerInforWindow/UIGrid/1");
            // The guild is opened only after the floor's commit for level 102 is logged and the
            // main window is back.
            game.LogWhen("Fight committed: level 102");
            game.ShowWhen("UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild");

            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild");
            game.ShowWhen("UI Root/GuildStageWindow/Btn_War");
            game.Do("click UI Root/GuildStageWindow/Btn_War");
            game.ShowWhen("GuildWarWindow/UIGrid/0");
            game.Do("click UI Root/GuildWarWindow/UIGrid/0");
            game.ShowWhen("UI Root/GuildPlunderPrepareWindow/Btn_Fight");
            Fight(game);
            // The won commit's donation.
            Assert.Contains("ArenaResultWindow/Lbl_Donate/Lbl_Donate: 30", game.ShowWhen("UI Root/ArenaResultWindow/Lbl_Donate/Lbl_Donate"));
        }
    }

    [Fact]
    public void In_the_fight_queue_a_stronghold_fight_waits_behind_the_players_ahead()
    {
        // With guildqueue added, the fight leads to the line-up window instead of combat, with one
        // player ahead.
        using (HostRun game = WarScreen("guildqueue"))
        {
            game.Do("click UI Root/GuildWarWindow/UIGrid/0");
            game.ShowWhen("UI Root/GuildPlunderPrepareWindow/Btn_Fight");
            Fight(game);
            string screen = game.ShowWhen("UI Root/GuildLineUpWindow/");
            Assert.Contains("GuildLineUpWindow/Lbl_MasterGuild: 1 ahead of you", screen);
            Assert.Contains("UIGrid/1/Lbl_Name: Newcomer", screen);

            // Leaving the queue closes the line-up window.
            game.Do("click UI Root/GuildLineUpWindow/Btn_Leave");
            game.ShowWhenGone("UI Root/GuildLineUpWindow/");
        }
    }

    [Fact]
    public void An_empty_stronghold_ranks_the_guilds_by_damage_and_its_fight_shows_the_damage_done()
    {
        using (HostRun game = WarScreen())
        {
            game.Do("click UI Root/GuildWarWindow/UIGrid/1");
            string screen = game.ShowWhen("UI Root/GuildPlunderPrepareWindow/");
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Title: South Fort(10points)", screen);
            // An empty stronghold has no defender, so its prepare screen has no defend container
            // and ranks guilds by damage instead of points.
            Assert.DoesNotContain("Container_Defend/", screen);
            Assert.Contains("UIGrid/00000001/Lbl_Score: 480 damage", screen);
            Assert.Contains("UISv_Rank/Lbl_Info: Rank 2", screen);

            Fight(game);
            // A fight on an empty stronghold ends on the level result window, with the damage
            // dealt, the activity gained and the prize count.
            screen = game.ShowWhen("UI Root/GuildLevelResultWindow/Lbl_Damage");
            Assert.Contains("GuildLevelResultWindow/Lbl_Damage: 1800", screen);
            Assert.Contains("GuildLevelResultWindow/Lbl_Activity: 20", screen);
            Assert.Contains("GuildLevelResultWindow/UIGrid/0/Lbl_Num: x500", screen);

            // Closed, it goes back to the stronghold.
            game.Do("click UI Root/GuildLevelResultWindow/Btn_Close");
            Assert.Contains("GuildPlunderPrepareWindow/Lbl_Title: South Fort(10points)", game.ShowWhen("GuildPlunderPrepareWindow/Lbl_Title"));
        }
    }

    /// <summary>The finals bracket (its screen given back as the plan), then the battlefield of the
    /// first semifinal, with the named replies besides guild.json and guild2.json.</summary>
    static HostRun Battlefield(out string plan, params string[] more)
    {
        // Like WarScreen but without fights by default: guild and guild2 come first, then the
        // extras.
        string[] replies = new string[2 + more.Length];
        replies[0] = "guild";
        replies[1] = "guild2";
        more.CopyTo(replies, 2);
        HostRun game = HostRun.LoggedIn(replies);
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild");
        game.ShowWhen("UI Root/GuildStageWindow/Btn_WarFinal");
        game.Do("click UI Root/GuildStageWindow/Btn_WarFinal");
        // The bracket screen is stored in plan before the battlefield is opened, so plan holds the
        // bracket and not the battlefield.
        plan = game.ShowWhen("GuildList14/Guild2/Lbl_Name");
        // The battlefield opened is that of bracket pair 14, the first semifinal.
        game.Do("click UI Root/GuildWarFinalPlanWindow/GuildList14/Btn_ViewBattlefield");
        game.ShowWhen("UI Root/GuildWarFinalWindow/Btn_MyGuild");
        return game;
    }

    [Fact]
    public void The_finals_bracket_leads_to_the_battlefield_the_guild_points_and_the_fight_log()
    {
        string screen;
        // Battlefield gives the bracket screen back through screen, which is checked before the
        // variable is reused for later screens.
        using (HostRun game = Battlefield(out screen))
        {
            Assert.Contains("GuildWarFinalPlanWindow/Lbl_Time: Semifinals end in ", screen);
            Assert.Contains("GuildList14/Guild1/Lbl_Name: Iron Wolves", screen);
            Assert.Contains("GuildList14/Guild2/Lbl_Name: Dawn Riders", screen);
            Assert.Contains("GuildList23/Guild1/Lbl_Name: Night Owls", screen);

            // The own guild's button opens its point window, with the score, the hero kills and
            // the buff state.
            game.Do("click UI Root/GuildWarFinalWindow/Btn_MyGuild");
            screen = game.ShowWhen("UI Root/GuildWarFinalPointWindow/Lbl_Title");
            // The guild's points are its players' scores added up (420 + 150); 25 kills at a step
            // of 10 reach level 2, the next at 30.
            Assert.Contains("Container_PlayerInfo/Lbl_Score: 570", screen);
            Assert.Contains("Container_PlayerInfo/Lbl_HeroKill: 25/30", screen);
            Assert.Contains("Buff/Lbl_MultiUnlock: No buff yet", screen);

            game.Do("click UI Root/GuildWarFinalPointWindow/Btn_Record");
            screen = game.ShowWhen("Lbl_AttackDamage");
            // The fight record lists attack and defend damage for each entry.
            Assert.Contains("Group_Record(Clone)/Lbl_AttackDamage: 3500", screen);
            Assert.Contains("Group_Record(Clone)/Lbl_DefendDamage: 900", screen);
        }
    }

    [Fact]
    public void The_rival_guild_lists_its_players_to_challenge_and_the_prizes_list_the_rank_ranges_once()
    {
        using (HostRun game = Battlefield(out _))
        {
            game.Do("click UI Root/GuildWarFinalWindow/Btn_EnemyGuild");
            string screen = game.ShowWhen("Btn_Challenge");
            Assert.Contains("GuildWarFinalEnemyPointWindow/Lbl_Title: Dawn Riders", screen);
            Assert.Contains("UIGrid/Item/Prefab_PlayerGroup/Lbl_Name: Ironhide", screen);
            // The rival guild lists each player with a challenge button and a score.
            Assert.Contains("UIGrid/Item/Lbl_Score: Score:300", screen);

            game.Do("click UI Root/GuildWarFinalEnemyPointWindow/Btn_Close");
            game.ShowWhen("UI Root/GuildWarFinalWindow/Btn_Reward");
            game.Do("click UI Root/GuildWarFinalWindow/Btn_Reward");
            game.ShowWhen("UI Root/GuildWarFinalRewardWindow/Btn_Rank");
            game.Do("click UI Root/GuildWarFinalRewardWindow/Btn_Rank");
            screen = game.ShowWhen("UIGuildGrid/");
            // The guild rank table groups ranks into ranges such as 2-10.
            Assert.Contains("UIGuildGrid/Container_Rank(Clone)/Lbl_Rank: 2-10", screen);

            // Opened again, the players' table holds its ranges once each.
            game.Do("click UI Root/GuildWarFinalRewardWindow/Btn_Out");
            game.ShowWhen("UI Root/GuildWarFinalWindow/Btn_Reward");
            game.Do("click UI Root/GuildWarFinalWindow/Btn_Reward");
            game.ShowWhen("UI Root/GuildWarFinalRewardWindow/Btn_Single");
            game.Do("click UI Root/GuildWarFinalRewardWindow/Btn_Single");
            screen = game.ShowWhen("UISingleGrid/");
            // The count must be exactly 2; a table filled again on every opening would hold more
            // rows.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen, "UISingleGrid/Container_Rank\\(Clone\\)/Lbl_Rank: ").Count);
        }
    }

    [Fact]
    public void A_finals_challenge_is_fought_against_the_player_challenged_and_lost_to_the_result_with_the_kills_the_donation_and_the_new_score()
    {
        // fights is added so that the challenge can be fought.
        using (HostRun game = Battlefield(out _, "fights"))
        {
            game.Do("click UI Root/GuildWarFinalWindow/Btn_EnemyGuild");
            game.ShowWhen("UIGrid/Item/Btn_Challenge");
            game.Do("click UI Root/GuildWarFinalEnemyPointWindow/UISv_Player/Panel/UIGrid/Item/Btn_Challenge");
            string screen = game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuPower");
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Ironhide", screen);
            // The challenged player's power, 3722, is shown on the arena combat screen.
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuPower: 3722", screen);
            screen = game.ShowWhen("UI Root/ArenaResultWindow/Container_WarPvp/Lbl_KillNum");
            Assert.Equal("Sound ui_fight_lose", game.LogWhen("Sound ui_fight_"));
            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Ironhide", screen);
            // The new score of 170 and one kill are shown on the war part of the result window.
            Assert.Contains("ArenaResultWindow/Container_WarPvp/Lbl_Score: 170", screen);
            Assert.Contains("ArenaResultWindow/Container_WarPvp/Lbl_KillNum: 1", screen);
            // The donation is the prizes of uniform 13 added up.
            Assert.Contains("ArenaResultWindow/Container_WarPvp/Lbl_Reward: 5", screen);
            // The gain counts up from 0 once the part has faded in: the new score less the one before (170 - 150).
            game.ShowWhen("ArenaResultWindow/Container_WarPvp/Lbl_Score/Lbl_Add: +20");
        }
    }

    [Fact]
    public void A_finals_boss_fight_is_scored_and_goes_back_to_the_boss_screen_with_the_players_rank()
    {
        using (HostRun game = Battlefield(out _, "fights"))
        {
            // The battlefield's PVE2 button opens the finals boss screen, whose fight button is
            // clicked once shown.
            game.Do("click UI Root/GuildWarFinalWindow/Btn_PVE2");
            game.ShowWhen("UI Root/GuildWarFinalPVEWindow/Btn_Fight");
            game.Do("click UI Root/GuildWarFinalPVEWindow/Btn_Fight");
            // A finals fight (not paused as an unknown kind) scores its kills.
            Assert.Contains("UI Root/CombatWindow/Lbl_Score/Lbl_Title: Score", game.ShowWhen("UI Root/CombatWindow/Lbl_Score/Lbl_Title"));

            // The commit's answer adds the fight's score (one kill, 10) to the player's 150.
            string screen = game.ShowWhen("GuildWarFinalPVEWindow/Container_Info/Lbl_Score: 160");
            Assert.DoesNotContain("UI Root/CombatWindow/", screen);
            // Ranked by the battlefield's scores: 420, 300, then the player's 160.
            Assert.Contains("GuildWarFinalPVEWindow/Container_Info/Lbl_Rank: 3", screen);
        }
    }

    [Fact]
    public void Picks_used_from_the_dig_purchase_add_digs_to_the_cave()
    {
        using (HostRun game = HostRun.LoggedIn("guild", "guild2"))
        {
            // The cave starts at 5/10 digs; the add button opens the dig purchase and its use
            // button the pick window.
            Assert.Contains("MineWindow/Lbl_Num: Digs 5/10", GuildTests.OpenCave(game));
            game.Do("click UI Root/MineWindow/Lbl_Num/Btn_Add");
            game.ShowWhen("UI Root/MineBuyWindow/Btn_Use");
            game.Do("click UI Root/MineBuyWindow/Btn_Use");
            string screen = game.ShowWhen("UI Root/MineUseWindow/");
            Assert.Contains("MineUseWindow/Spt_Item/Lbl_UseNum: Picks owned:5", screen);
            // The slider's maximum is the 5 picks owned.
            Assert.Contains("MineUseWindow/Slider_Num/Lbl_Max: 5", screen);

            // Two clicks on More bring the slider to 3, so it starts at 1.
            game.Do("click UI Root/MineUseWindow/Slider_Num/Btn_More");
            game.Do("click UI Root/MineUseWindow/Slider_Num/Btn_More");
            Assert.Contains("Slider_Num/Thumb/Lbl_Num: 3", game.Show());
            // Using 3 picks adds 3 digs: 5 + 3 = 8 of 10, and the use window closes.
            game.Do("click UI Root/MineUseWindow/Btn_Use");
            screen = game.ShowWhen("Digs 8/10");
            Assert.Contains("MineWindow/Lbl_Num: Digs 8/10", screen);
            Assert.DoesNotContain("UI Root/MineUseWindow/", screen);
        }
    }
}
