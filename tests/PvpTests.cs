/*
 * Walks each kind of fight from its entry screen to the result screen by clicking through the UI
 * and checking labels in the screen text. Most tests start in the arena hub through InArenaHub and
 * open a section from the Hub panel. The barrier and championship tests start from the main window
 * instead. Each test waits with ShowWhen for the element it needs before clicking it. The fight
 * replies named in the setup call decide the opponent, scores and prizes checked at the end.
 */
using Xunit;

public class PvpTests
{
    /// <summary>
    /// Shared prefix of the hub's section containers; each test appends a Container_ name to it.
    /// </summary>
    const string Hub = "UI Root/ArenaSelectWindow/UISv_Select/Panel/";

    [Fact]
    public void A_plain_arena_challenge_runs_to_the_result_screen_with_the_score_gold_and_grade_won_and_a_guess_chest_to_pick()
    {
        using (HostRun game = HostRun.InArenaHub("fights"))
        {
            game.Do("click " + Hub + "Container_Arena");
            // The challenge button is awaited first, so the opponent's row is filled before its
            // name is checked and the button is clicked.
            Assert.Contains("UIGrid/Player1/Prefab_PlayerGroup/Lbl_Name: Rival", game.ShowWhen("UI Root/ArenaPrepareWindow/UIGrid/Player1/Btn_Challenge"));
            game.Do("click UI Root/ArenaPrepareWindow/UIGrid/Player1/Btn_Challenge");
            // The win's chest points fill the row: the guess chest (6/49) opens over the result; the
            // picked chest shows the prize got, the other two the rest.
            game.ShowWhen("UI Root/GuessChestWindow/GuessChest3");
            // Chest 2 is the one picked; its prize of 1500 differs from the other two, 10 and 1,
            // so the asserts can tell the pick apart.
            game.Do("click UI Root/GuessChestWindow/GuessChest2");
            string chests = "UI Root/GuessChestWindow/";
            // The wait keys on the last chest's number, so all three chests are revealed before
            // the checks.
            string picked = game.ShowWhen(chests + "GuessChest3/Prefab_Reward(Clone)/Lbl_Num");
            Assert.Contains(chests + "GuessChest2/Prefab_Reward(Clone)/Lbl_Num: 1500", picked);
            Assert.Contains(chests + "GuessChest1/Prefab_Reward(Clone)/Lbl_Num: 10", picked);
            Assert.Contains(chests + "GuessChest3/Prefab_Reward(Clone)/Lbl_Num: 1", picked);
            // The result window is read only after the chest step; its gold label, +300, is the
            // wait key, and the opponent's name is checked in the same snapshot.
            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Rival", game.ShowWhen("UI Root/ArenaResultWindow/Lbl_Gold: +300"));
            // The score gain of +12, the total of 1300 and the grade Silver are all checked from
            // one snapshot, taken once the gain label is in place.
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/Container_Score/Lbl_Add: +12");

            Assert.Contains("ArenaResultWindow/Container_Score/Lbl_Now: 1300", screen);
            Assert.Contains("ArenaResultWindow/Container_Score/Lbl_Grade: Silver", screen);
        }
    }

    [Fact]
    public void A_sky_arena_fight_runs_to_the_result_screen_with_the_gold_won()
    {
        using (HostRun game = HostRun.InArenaHub("fights", "pvp"))
        {
            // The section container is clicked twice before its window is awaited; the ladder,
            // balance and honor sections below are opened with the same two clicks.
            game.Do("click " + Hub + "Container_SkyArena");
            game.Do("click " + Hub + "Container_SkyArena");
            game.ShowWhen("UI Root/SkyArenaWindow/Btn_Fight");
            game.Do("click UI Root/SkyArenaWindow/Btn_Fight");
            // The sky gold label, +250, is the wait key and is checked again together with the
            // opponent's name.
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/Lbl_SkyGold: +250");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Rival", screen);
            Assert.Contains("ArenaResultWindow/Lbl_SkyGold: +250", screen);
        }
    }

    [Fact]
    public void A_barrier_fight_against_the_opponent_on_the_players_node_runs_to_the_result_screen_with_its_score()
    {
        // Set up from the main window with the arenas, fights and pvp replies, because the barrier
        // is reached through the challenge menu and not through the arena hub.
        using (HostRun game = HostRun.LoggedIn("arenas", "fights", "pvp"))
        {
            game.ShowWhen("UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
            game.ShowWhen("UI Root/ChallengeWindow/UISv_Select/Panel/Container_RichRisk");
            game.Do("click UI Root/ChallengeWindow/UISv_Select/Panel/Container_RichRisk");
            Assert.Contains("Container_Node/Prefab_PlayerGroup/Lbl_Name: Rival", game.ShowWhen("UI Root/RichRiskWindow/Container_Node/Btn_Fight"));
            game.Do("click UI Root/RichRiskWindow/Container_Node/Btn_Fight");
            // The team window shows the enemy power, 501, once the second card entry is listed.
            Assert.Contains("Container_Enemy/Lbl_Power: Power: 501", game.ShowWhen("UI Root/CardTeamWindow/UISv_CardList/Panel/Item1"));
            // Two cards, Item and Item1, are picked before the fight button is pressed; this fight
            // also uses the honor fight button.
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item");
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item1");
            game.Do("click UI Root/CardTeamWindow/Btn_FightHonor");
            // The barrier win reward of +80 keys the wait.
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/RichRisk_Win/Lbl_Reward: +80");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Rival", screen);
            Assert.Contains("ArenaResultWindow/RichRisk_Win/Lbl_Reward: +80", screen);
        }
    }

    [Fact]
    public void A_ladder_fight_against_the_opponent_found_runs_to_the_result_screen_with_the_ladder_score_won()
    {
        using (HostRun game = HostRun.InArenaHub("fights"))
        {
            game.Do("click " + Hub + "Container_LadderArena");
            game.Do("click " + Hub + "Container_LadderArena");
            // The ladder window shows grade Silver before any search.
            Assert.Contains("TeamArenaWindow/Lbl_Grade: Silver", game.ShowWhen("UI Root/TeamArenaWindow/Btn_Search"));
            game.Do("click UI Root/TeamArenaWindow/Btn_Search");
            Assert.Contains("TeamArenaRivalWindow/Prefab_PlayerGroup/Lbl_Name: Rival", game.ShowWhen("UI Root/TeamArenaRivalWindow/Btn_Fight"));
            game.Do("click UI Root/TeamArenaRivalWindow/Btn_Fight");
            // The wait keys on the 30 gained; the same snapshot carries the total of 1530 and the
            // grade.
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/TeamArena/Lbl_Integral/Lbl_Value: 30");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Rival", screen);
            Assert.Contains("ArenaResultWindow/TeamArena/Lbl_Integral: 1530", screen);
            Assert.Contains("ArenaResultWindow/TeamArena/Container_Grade/Lbl_Level: Silver", screen);
        }
    }

    [Fact]
    public void A_championship_fight_against_the_opponent_of_the_players_group_runs_to_the_result_screen()
    {
        using (HostRun game = HostRun.LoggedIn("arenas", "fights", "pvp"))
        {
            game.ShowWhen("UI Root/MainWindow/Btn_Championship");
            game.Do("click UI Root/MainWindow/Btn_Championship");
            // The ready window names the opponent before the fight button is clicked.
            Assert.Contains("ChampionshipReadyWindow/Prefab_PlayerGroup/Lbl_Name: Rival", game.ShowWhen("UI Root/ChampionshipReadyWindow/Btn_Fight"));
            game.Do("click UI Root/ChampionshipReadyWindow/Btn_Fight");
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/VSInfo/Lbl_NameRight");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Rival", screen);
        }
    }

    [Fact]
    public void A_balance_fight_shows_both_sides_and_the_team_power_and_runs_to_the_result_screen_with_its_coins_and_a_reward_card_to_flip()
    {
        using (HostRun game = HostRun.InArenaHub("fights", "pvp"))
        {
            game.Do("click " + Hub + "Container_BalanceArena");
            game.Do("click " + Hub + "Container_BalanceArena");
            game.ShowWhen("UI Root/BalanceArenaWindow/Panel/Top1/Btn_Go");
            game.Do("click UI Root/BalanceArenaWindow/Panel/Top1/Btn_Go");
            // Waiting for Item6's name means all seven heroes are listed before any is clicked.
            game.ShowWhen("UI Root/BalanceArenaAttackWindow/UISv_HeroList/Panel/Item6/Lbl_Name");
            // Clicks all seven hero entries, Item through Item6, before the team is saved; the
            // combat screen then shows the challenger power as 3350.
            foreach (string item in new[] { "Item", "Item1", "Item2", "Item3", "Item4", "Item5", "Item6" })
                game.Do("click UI Root/BalanceArenaAttackWindow/UISv_HeroList/Panel/" + item);
            game.Do("click UI Root/BalanceArenaAttackWindow/Btn_SaveTeam");
            string screen = game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_ChallengerPower");
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_ChallengerName: Newcomer", screen);
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Edda", screen);
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_ChallengerPower: 3350", screen);
            // The time limit of a minute and a half counts down as the fight goes on.
            game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_Time: 00:01:2");
            // After the countdown check, the wait moves on to the result window, which names both
            // sides.
            screen = game.ShowWhen("UI Root/ArenaResultWindow/VSInfo/Lbl_NameRight");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameLeft: Newcomer", screen);
            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Edda", screen);
            // The reward card window comes up after the result; its Btn_Close is the wait key, and
            // the +20 coins are read from the result window in that same snapshot.
            Assert.Contains("ArenaResultWindow/BalanceArena/Lbl_Reward: +20", game.ShowWhen("UI Root/BalanceArenaRewardWindow/Btn_Close"));
            // Flipping card 1 gives a x500 reward, and the take-all button then shows a cost of
            // 500.
            game.Do("click UI Root/BalanceArenaRewardWindow/Grid/Container_Reward1/Btn_Front");
            screen = game.ShowWhen("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num");

            Assert.Contains("GetRewardWindow/UIGrid/0/Lbl_Num: x500", screen);
            Assert.Contains("BalanceArenaRewardWindow/Btn_AllGet/Lbl_Cost: 500", screen);
        }
    }

    [Fact]
    public void A_honor_challenge_of_the_second_opponent_runs_to_his_result_and_the_level_it_raised_shows_in_the_city()
    {
        using (HostRun game = HostRun.InArenaHub("fights", "pvp", "levelup"))
        {
            game.Do("click " + Hub + "Container_HonorArena");
            game.Do("click " + Hub + "Container_HonorArena");
            game.ShowWhen("UI Root/HonorArenaSelectWindow/Container_Arena1");
            game.Do("click UI Root/HonorArenaSelectWindow/Container_Arena1");
            // Opponent entries are keyed by id, so both the wait and the click name 100041
            // directly.
            game.ShowWhen("UIGrid/100041/Btn_Challenge");
            game.Do("click UI Root/HonorArenaWindow/UISv_Player/Panel/UIGrid/100041/Btn_Challenge");
            // The '[button]' suffix waits until Item1 is marked clickable, and the enemy power of
            // 2688 is read from that snapshot.
            Assert.Contains("Container_Enemy/Lbl_Power: Power: 2688", game.ShowWhen("UI Root/CardTeamWindow/UISv_CardList/Panel/Item1 [button]"));
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item");
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item1");
            // The fight button is awaited as clickable only after both cards are picked.
            game.ShowWhen("UI Root/CardTeamWindow/Btn_FightHonor [button]");
            game.Do("click UI Root/CardTeamWindow/Btn_FightHonor");
            string combat = game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuPower");
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Brenna", combat);
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/VSInfo/Lbl_NameRight");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Brenna", screen);
            // The level gained by this win does not show on the result screen.
            Assert.DoesNotContain("UI Root/LevelUpWindow/", screen);

            game.Do("click UI Root/ArenaResultWindow/Container_Btn/Btn_Return");
            // The level-up window, with level 31 and 50/3100 experience, appears only after Return
            // takes the player back to the main window.
            string city = game.ShowWhen("UI Root/LevelUpWindow/Lbl_LevelNext");
            Assert.Contains("UI Root/LevelUpWindow/Lbl_LevelNext: 31", city);
            Assert.Contains("UI Root/LevelUpWindow/Lbl_ExpNext: 50/3100", city);
            Assert.Contains("UI Root/MainWindow/", city);
        }
    }
}
