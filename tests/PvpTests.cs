using Xunit;

public class PvpTests
{
    const string Hub = "UI Root/ArenaSelectWindow/UISv_Select/Panel/";

    [Fact]
    public void A_balance_fight_shows_both_sides_and_the_team_power_and_runs_to_the_result_screen_with_both_names()
    {
        using (HostRun game = HostRun.InArenaHub("fights", "pvp"))
        {
            game.Do("click " + Hub + "Container_BalanceArena");
            game.Do("click " + Hub + "Container_BalanceArena");
            game.ShowWhen("UI Root/BalanceArenaWindow/Panel/Top1/Btn_Go");
            game.Do("click UI Root/BalanceArenaWindow/Panel/Top1/Btn_Go");
            game.ShowWhen("UI Root/BalanceArenaAttackWindow/UISv_HeroList/Panel/Item6/Lbl_Name");
            foreach (string item in new[] { "Item", "Item1", "Item2", "Item3", "Item4", "Item5", "Item6" })
                game.Do("click UI Root/BalanceArenaAttackWindow/UISv_HeroList/Panel/" + item);
            game.Do("click UI Root/BalanceArenaAttackWindow/Btn_SaveTeam");
            string screen = game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_ChallengerPower");
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_ChallengerName: Newcomer", screen);
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Edda", screen);
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_ChallengerPower: 3350", screen);
            // The time limit of a minute and a half counts down as the fight goes on.
            game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_Time: 00:01:2");
            screen = game.ShowWhen("UI Root/ArenaResultWindow/VSInfo/Lbl_NameRight");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameLeft: Newcomer", screen);
            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Edda", screen);
        }
    }

    [Fact]
    public void A_honor_challenge_runs_to_the_result_screen_against_the_challenged_player()
    {
        using (HostRun game = HostRun.InArenaHub("fights", "pvp"))
        {
            game.Do("click " + Hub + "Container_HonorArena");
            game.Do("click " + Hub + "Container_HonorArena");
            game.ShowWhen("UI Root/HonorArenaSelectWindow/Container_Arena1");
            game.Do("click UI Root/HonorArenaSelectWindow/Container_Arena1");
            game.ShowWhen("UIGrid/100038/Btn_Challenge");
            game.Do("click UI Root/HonorArenaWindow/UISv_Player/Panel/UIGrid/100038/Btn_Challenge");
            game.ShowWhen("UI Root/CardTeamWindow/UISv_CardList/Panel/Item1 [button]");
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item");
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item1");
            game.ShowWhen("UI Root/CardTeamWindow/Btn_FightHonor [button]");
            game.Do("click UI Root/CardTeamWindow/Btn_FightHonor");
            Assert.Contains("ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName: Aldric", game.ShowWhen("UI Root/ArenaCombatWindow/Lbl_VS/Lbl_LeiZhuName"));
            string screen = game.ShowWhen("UI Root/ArenaResultWindow/VSInfo/Lbl_NameRight");

            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Aldric", screen);
        }
    }
}
