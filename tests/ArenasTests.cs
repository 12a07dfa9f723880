/*
 * Drives the arena screens end to end through HostRun: each test clicks UI paths, reads the
 * rendered screen back as text and asserts on its lines. Screen lines take the form "path: text"
 * for labels and "path [button]" for clickable controls, so Contains on a path suffix checks both
 * where a value sits and what it reads. The two helpers take a run to the honor or balance arena
 * before the test starts. Reply sets passed to them change what the arenas show, such as the honor
 * final or an incomplete balance team. Every run is disposed by its test's using block.
 */
using Xunit;

public class ArenasTests
{
    /// <summary>
    /// Common prefix of the hub's card paths; clicks append a card container's name to it.
    /// </summary>
    const string Hub = "UI Root/ArenaSelectWindow/UISv_Select/Panel/";

    /// <summary>The senior honor arena's screen for its state (the preliminary, or the final when a
    /// reply says so): the hub's honor card centred and opened, then the senior tier.</summary>
    static HostRun InHonorArena(string window, params string[] replies)
    {
        // The replies go straight to InArenaHub, so InHonorArena("HonorArenaWindow") with no
        // replies lands on the preliminary.
        HostRun game = HostRun.InArenaHub(replies);
        // The first click centres the honor card and the second opens it; one click alone only
        // shows its info, as the first hub test relies on.
        game.Do("click " + Hub + "Container_HonorArena");
        game.Do("click " + Hub + "Container_HonorArena");
        // Each ShowWhen names the element the next click needs, so a click is only issued once its
        // window is on screen.
        game.ShowWhen("UI Root/HonorArenaSelectWindow/Container_Arena1");
        game.Do("click UI Root/HonorArenaSelectWindow/Container_Arena1");
        // The trailing slash matches any line under the given window, so the helper returns once
        // that window has rendered something.
        game.ShowWhen("UI Root/" + window + "/");
        return game;
    }

    /// <summary>The balance arena's main screen, through the hub's balance card.</summary>
    static HostRun InBalanceArena(params string[] replies)
    {
        HostRun game = HostRun.InArenaHub(replies);
        // The same two-click pattern applies here: centre the balance card, then open it.
        game.Do("click " + Hub + "Container_BalanceArena");
        game.Do("click " + Hub + "Container_BalanceArena");
        // Waiting on the third opponent's name means the main screen has its opponent rows when
        // the helper returns.
        game.ShowWhen("UI Root/BalanceArenaWindow/Panel/Top3/Lbl_Name");
        return game;
    }

    [Fact]
    public void The_arena_hub_centres_the_honor_arena_and_shows_its_state_and_time_left()
    {
        using (HostRun game = HostRun.InArenaHub())
        {
            game.Do("click " + Hub + "Container_HonorArena");
            // A single click leaves the hub on screen, with the centred honor card's state and
            // time left.
            string screen = game.ShowWhen("Container_HonorArena/Container_Info/Lbl_Info");

            Assert.Contains("Container_HonorArena/Container_Info/Lbl_Info: Preliminaries under way", screen);
            Assert.Contains("Container_HonorArena/Container_Info/Lbl_Time: Preliminaries end in 2 d 3 h", screen);
            Assert.Contains("Container_Back/Btn_Back: Arenas", screen);
        }
    }

    [Fact]
    public void An_arena_unlocked_in_play_is_shown_and_the_hub_still_asks_for_the_honor_state()
    {
        // The 2/1 reply sets the role to team level 19. The 2/25 reply list adds a 2/37 message
        // raising it from 19 to 20, which is the honor arena's unlock level, while the balance
        // arena still needs 25.
        string levelUp = "{\"replies\":{\"2/1\":[{\"id\":\"2/1\",\"body\":{\"success\":true,\"roles\":[{\"id\":10001,\"name\":\"Newcomer\",\"teamLevel\":19}]}}],"
            + "\"2/25\":[{\"id\":\"2/25\",\"body\":{\"groupId\":0,\"triggerList\":\"\",\"finishList\":\"\"}},{\"id\":\"2/37\",\"body\":{\"oldLvl\":19,\"lvl\":20}}]}}";
        using (HostRun game = HostRun.LoggedIn("arenas", levelUp))
        {
            game.ShowWhen("UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Pvp");
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Pvp");
            string screen = game.ShowWhen("Container_HonorArena/Container_Info/Lbl_Time");

            Assert.Contains("Container_HonorArena/Container_Info/Lbl_Time: Preliminaries end in 2 d 3 h", screen);
            // Having reached level 20, the honor card shows the preliminary countdown instead of
            // its lock text, so the hub asked for the honor state after the unlock.
            Assert.DoesNotContain("Container_HonorArena/Container_Info/Lbl_Info: Opens at level 20", screen);
            Assert.Contains("Container_BalanceArena/Container_Info/Lbl_Info: Opens at level 25", screen);
            // The unlock centres the hub on the honor arena, so one click opens it.
            game.Do("click " + Hub + "Container_HonorArena");
            game.ShowWhen("UI Root/HonorArenaSelectWindow/Container_Arena1");
        }
    }

    [Fact]
    public void The_honor_preliminary_shows_the_players_rank_fights_rewards_and_opponents()
    {
        using (HostRun game = InHonorArena("HonorArenaWindow"))
        {
            // Opponent rows are named by a numeric key in their path; waiting on row 100041 makes
            // sure the grid is filled before it is read.
            string screen = game.ShowWhen("UIGrid/100041/Prefab_PlayerGroup/Lbl_Name");

            Assert.Contains("Container_PlayerInfo/Lbl_Ranking: Rank: 45", screen);
            Assert.Contains("Container_PlayerInfo/Lbl_FightTime: Fights left: 4/5", screen);
            Assert.Contains("Container_PlayerInfo/Lbl_RewardNow: 120", screen);
            Assert.Contains("UIGrid/100038/Prefab_PlayerGroup/Lbl_Name: Aldric", screen);
            // Row 100038 offers a challenge and row 100045 offers an exchange, so different rows
            // carry different buttons.
            Assert.Contains("UIGrid/100038/Btn_Challenge [button]", screen);
            Assert.Contains("UIGrid/100045/Btn_Exchange [button]", screen);
        }
    }

    [Fact]
    public void Liking_a_ranked_player_takes_one_of_todays_likes()
    {
        using (HostRun game = InHonorArena("HonorArenaWindow"))
        {
            game.Do("click UI Root/HonorArenaWindow/Btn_Rank");
            // The count reads 3 before the like; waiting on Goran in Item1 makes sure the rank
            // list has loaded.
            Assert.Contains("Lbl_PraiseTodayTime: Likes left today: 3", game.ShowWhen("Panel/Item1/Prefab_PlayerGroup/Lbl_Name: Goran"));
            game.Do("click UI Root/HonorArenaRankWindow/UISv_RankList/Panel/Item1/Btn_Praise");

            // The wait is itself the check: the test passes only if the count drops from 3 to 2.
            game.ShowWhen("Lbl_PraiseTodayTime: Likes left today: 2");
        }
    }

    [Fact]
    public void A_honor_record_plays_back_as_the_fights_statistics()
    {
        using (HostRun game = InHonorArena("HonorArenaWindow"))
        {
            game.Do("click UI Root/HonorArenaWindow/Btn_Record");
            game.ShowWhen("Btn_Playback");
            // The record row is addressed by its numeric key; the wait on Btn_Playback above makes
            // sure the list rendered first.
            game.Do("click UI Root/HonorArenaRecordWindow/UISv_RecordList/Panel/UIGrid/999998300000000/Btn_Playback");
            string screen = game.ShowWhen("UI Root/ArenaDamageStatisticsWindow/UIGrid/0/Lbl_AttackName");

            Assert.Contains("ArenaDamageStatisticsWindow/UIGrid/0/Lbl_AttackName: Aldric", screen);
            Assert.Contains("ArenaDamageStatisticsWindow/UIGrid/0/Lbl_DefendPower: 5200", screen);
        }
    }

    [Fact]
    public void The_honor_final_counts_down_on_the_tier_screen_scores_wins_and_draws_and_fights_a_challenge_with_the_opponents_team()
    {
        // Calls InArenaHub directly instead of InHonorArena, because the tier screen must be read
        // before the tier is opened.
        using (HostRun game = HostRun.InArenaHub("fights", "pvp", "honorfinal"))
        {
            game.Do("click " + Hub + "Container_HonorArena");
            game.Do("click " + Hub + "Container_HonorArena");
            // The "Lbl_Time: " suffix waits for the tier's time label to have text, not just to
            // exist.
            string tiers = game.ShowWhen("Container_Arena1/Container_Info/Lbl_Time: ");
            Assert.Contains("Container_Arena1/Container_Info/Lbl_Time: Final ends in 2 d 3 h", tiers);

            game.Do("click UI Root/HonorArenaSelectWindow/Container_Arena1");
            string screen = game.ShowWhen("UI Root/HonorArenaFinalWindow/Container_PlayerInfo/Lbl_Score");

            Assert.Contains("HonorArenaFinalWindow/Container_PlayerInfo/Lbl_Score: My score: 9", screen);
            Assert.Contains("HonorArenaFinalWindow/Container_PlayerInfo/Lbl_WinNum: 3", screen);
            Assert.Contains("UIGrid/100041/Prefab_PlayerGroup/Lbl_Name: Brenna", screen);
            // Row 100045, the exchange row of the preliminary, is absent from the final's grid.
            Assert.DoesNotContain("UIGrid/100045/", screen);

            game.Do("click UI Root/HonorArenaFinalWindow/UISv_Player/Panel/UIGrid/100041/Btn_Challenge");
            // The team window shows the opponent's power, 2688, beside the fight button, so the
            // challenge carries Brenna's team into team selection.
            Assert.Contains("Container_Enemy/Lbl_Power: Power: 2688", game.ShowWhen("UI Root/CardTeamWindow/Btn_FightHonor [button]"));

            game.Do("click UI Root/CardTeamWindow/Btn_FightHonor");
            // In the combat window Brenna sits on the LeiZhuName side, and 1306 is shown as the
            // challenger power.
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_ChallengerPower: 1306", game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Brenna"));
            string result = game.ShowWhen("UI Root/ArenaResultWindow/VSInfo/Lbl_NameRight: Brenna");
            // The pattern accepts either the win or the lose panel, so the test holds whatever the
            // fight's outcome; the score after it must read 9 either way.
            Assert.Matches("ArenaResultWindow/HonorFinalArena_(Win|Lose)/Lbl_Now: 9", result);
        }
    }

    [Fact]
    public void The_balance_arena_shows_the_players_standing_and_the_offered_opponents_by_score_to_gain()
    {
        using (HostRun game = InBalanceArena())
        {
            // Show is read without waiting, since InBalanceArena has already waited for the third
            // opponent row.
            string screen = game.Show();

            Assert.Contains("Container_PlayerInfo/Lbl_Rank: Rank: 37", screen);
            Assert.Contains("Container_PlayerInfo/Lbl_WinPre: Win rate: 70%", screen);
            Assert.Contains("Container_PlayerInfo/Lbl_Num: 1250", screen);
            Assert.Contains("Container_Btn/Btn_Buy/Lbl_Remain: Fights left: 5", screen);
            Assert.Contains("Panel/Top1/Lbl_Name: Edda", screen);
            Assert.Contains("Panel/Top3/Lbl_Name: Dorian", screen);
            // With the default replies the defence team is complete, so the ban window that asks
            // for one does not open.
            Assert.DoesNotContain("UI Root/BalanceArenaBanWindow/", screen);
        }
    }

    [Fact]
    public void Attacking_a_balance_opponent_shows_his_defence_team_beside_the_heroes_to_pick()
    {
        using (HostRun game = InBalanceArena())
        {
            // Btn_Go on the first offered opponent opens the attack window against that opponent.
            game.Do("click UI Root/BalanceArenaWindow/Panel/Top1/Btn_Go");
            string screen = game.ShowWhen("UI Root/BalanceArenaAttackWindow/AllEnemy/Prefab_Enemy7/Lbl_Power");

            Assert.Contains("AllEnemy/Prefab_Enemy1/Spt_Crown/Lbl_TeamSkill: Team attack +10%.", screen);
            Assert.Contains("AllEnemy/Prefab_Enemy7/Lbl_Power", screen);
            // Item6 of the hero list is Goblin King, the same item the incomplete-team test uses
            // to fill a slot.
            Assert.Contains("BalanceArenaAttackWindow/UISv_HeroList/Panel/Item6/Lbl_Name: Goblin King", screen);
        }
    }

    [Fact]
    public void The_balance_hot_hero_ranking_shows_each_roles_pick_rate_and_the_ban_count()
    {
        using (HostRun game = InBalanceArena())
        {
            game.Do("click UI Root/BalanceArenaWindow/Container_Btn/Btn_Rank");
            game.ShowWhen("UI Root/BalanceArenaRankWindow/Tge_Group/Tge_3");
            // Tge_3 switches the rank window to the hot-hero groups; the wait on the first ban row
            // shows that tab has rendered.
            game.Do("click UI Root/BalanceArenaRankWindow/Tge_Group/Tge_3");
            string screen = game.ShowWhen("Group_BanHot/Perfab_hero/All_Hero/Hero1/Lbl_Rate");

            Assert.Contains("Group_DPSHot/Perfab_hero/All_Hero/Hero2/Lbl_Rate: Picked 37.50%", screen);
            Assert.Contains("Group_AidHot/Perfab_hero/All_Hero/Hero1/Lbl_Name: Countess", screen);
            Assert.Contains("Group_BanHot/Perfab_hero/All_Hero/Hero1/Lbl_Rate: Banned 20 times", screen);
        }
    }

    [Fact]
    public void Revenge_on_a_balance_attacker_opens_the_attack_on_his_team()
    {
        using (HostRun game = InBalanceArena())
        {
            game.Do("click UI Root/BalanceArenaWindow/Container_Btn/Btn_Revenge");
            // The revenge list shows the attacker as a cloned Top row named Ivo, whose button is
            // clicked next.
            Assert.Contains("Top(Clone)/Lbl_Name: Ivo", game.ShowWhen("UI Root/BalanceArenaRevengeWindow/UISv_List/Panel/Grid/Top(Clone)/Btn_Revenge"));
            game.Do("click UI Root/BalanceArenaRevengeWindow/UISv_List/Panel/Grid/Top(Clone)/Btn_Revenge");
            string screen = game.ShowWhen("UI Root/BalanceArenaAttackWindow/AllEnemy/Prefab_Enemy7/Lbl_Power");

            Assert.Contains("AllEnemy/Prefab_Enemy1/Spt_Crown/Lbl_TeamSkill", screen);
            // Revenge ends on the same attack window that Btn_Go opens, here with a seventh enemy
            // of power 1210.
            Assert.Contains("AllEnemy/Prefab_Enemy7/Lbl_Power: 1210", screen);
        }
    }

    [Fact]
    public void Another_balance_players_team_shows_his_grade_by_score_and_his_eight_cards()
    {
        using (HostRun game = InBalanceArena())
        {
            // Btn_Lock on the second offered row opens that player's team instead of an attack.
            game.Do("click UI Root/BalanceArenaWindow/Panel/Top2/Btn_Lock");
            string screen = game.ShowWhen("UI Root/BalanceArenaOtherTeamWindow/Upper_BGone/Lbl_Rank");

            Assert.Contains("Upper_BGone/Prefab_PlayerGroup/Lbl_Name: Cassia", screen);
            Assert.Contains("Upper_BGone/Lbl_Rank: Silver", screen);
            // The eighth member slot holds a card, so the view lists a full eight-card team.
            Assert.Contains("Team/Spt_TeamMember8/ViewCard(Clone)/Lbl_Lv: 1", screen);
        }
    }

    [Fact]
    public void A_balance_record_plays_back_as_the_fights_statistics()
    {
        using (HostRun game = InBalanceArena())
        {
            game.Do("click UI Root/BalanceArenaWindow/Container_Btn/Btn_Record");
            game.ShowWhen("Btn_Playback");
            game.Do("click UI Root/BalanceArenaRecordWindow/UISv_RecordList/Panel/UIGrid/999998234300000/Btn_Playback");
            string screen = game.ShowWhen("UI Root/ArenaDamageStatisticsWindow/UIGrid/0/Lbl_AttackName");

            // The record row shows the score change for that fight, -12, while the playback names
            // Ivo as attacker.
            Assert.Contains("UIGrid/999998234300000/Lbl_Grades: -12", screen);
            Assert.Contains("ArenaDamageStatisticsWindow/UIGrid/0/Lbl_AttackName: Ivo", screen);
        }
    }

    [Fact]
    public void Collecting_the_honor_rank_rewards_takes_what_was_paid_off_the_total()
    {
        using (HostRun game = InHonorArena("HonorArenaWindow"))
        {
            // The wait on Btn_Get makes sure the collect button is present, with 120 reward
            // waiting.
            Assert.Contains("Container_PlayerInfo/Lbl_RewardNow: 120", game.ShowWhen("Container_PlayerInfo/Btn_Get"));
            game.Do("click UI Root/HonorArenaWindow/Container_PlayerInfo/Btn_Get");
            string screen = game.ShowWhen("Container_PlayerInfo/Lbl_RewardNow: 0");

            Assert.Contains("Container_PlayerInfo/Lbl_RewardNow: 0", screen);
            // After collection the reward reads 0 and the button is gone, so collecting is only
            // offered while there is something to take.
            Assert.DoesNotContain("Container_PlayerInfo/Btn_Get [button]", screen);
        }
    }

    [Fact]
    public void A_honor_vote_offers_gold_and_crystal_at_their_rates_and_is_not_sent_unpaid()
    {
        using (HostRun game = InHonorArena("HonorArenaWindow"))
        {
            game.Do("click UI Root/HonorArenaWindow/Btn_Rank");
            game.ShowWhen("Panel/Item1/Btn_Vote");
            game.Do("click UI Root/HonorArenaRankWindow/UISv_RankList/Panel/Item1/Btn_Vote");
            string screen = game.ShowWhen("UI Root/HonorVoteWindow/Crystal/Lbl_Reward");

            Assert.Contains("HonorVoteWindow/Prefab_PlayerGroup/Lbl_Name: Goran", screen);
            // The two vote kinds show different rewards: 66667 for gold and 500 for crystal.
            Assert.Contains("HonorVoteWindow/Gold/Lbl_Reward: 66667", screen);
            Assert.Contains("HonorVoteWindow/Crystal/Lbl_Reward: 500", screen);
            // The crystal vote costs more than the player's 120 crystals: it is refused with a tip and
            // the vote window stays.
            game.Do("click UI Root/HonorVoteWindow/Crystal/Btn_Vote");
            screen = game.ShowWhen("UI Root/CenterTipsWindow/Lbl_Content");
            Assert.Contains("UI Root/CenterTipsWindow/Lbl_Content: Not enough crystal.", screen);
            Assert.Contains("HonorVoteWindow/Crystal/Btn_Vote", screen);
        }
    }

    [Fact]
    public void An_incomplete_balance_defence_team_is_asked_for_first_and_saving_it_returns_to_the_arena()
    {
        // The 33/3 reply gives a defence team of eight card ids with 0 in the seventh place. The
        // balance arena treats that as an empty slot and opens the ban window first.
        string incomplete = "{\"replies\":{\"33/3\":[{\"id\":\"33/3\",\"body\":{\"cid\":10001,\"cardIds\":[1,2,3,4,5,6,0,8]}}]}}";
        using (HostRun game = InBalanceArena(incomplete))
        {
            string screen = game.ShowWhen("UI Root/BalanceArenaBanWindow/Btn_SaveTeam");
            Assert.Contains("BalanceArenaBanWindow/Prefab_Hero/Lbl_Name: Ares", screen);
            // Because the seventh place is empty, there is no Prefab_Hero7 label until a hero
            // fills it.
            Assert.DoesNotContain("Prefab_Hero7/Lbl_Name", screen);

            // Clicking Item6 of the hero list puts Goblin King into the empty seventh place, which
            // the next line checks.
            game.Do("click UI Root/BalanceArenaBanWindow/UISv_HeroList/Panel/Item6");
            Assert.Contains("Lbl_HeroGrid/Prefab_Hero7/Lbl_Name: Goblin King", game.Show());
            game.Do("click UI Root/BalanceArenaBanWindow/Btn_SaveTeam");

            // ShowWhenGone returns once the ban window has left the screen; the balance arena's
            // own player name then shows.
            Assert.Contains("UI Root/BalanceArenaWindow/Container_PlayerInfo/Lbl_Name: Newcomer", game.ShowWhenGone("UI Root/BalanceArenaBanWindow/"));
        }
    }
}
