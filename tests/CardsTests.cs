/*
 * Drives the game client through a logged-in session over the cards reply set and checks the
 * screen text it reports: hire rewards, resource buys on the top bar, the hero detail panel, rune
 * slots, the saved team and the hallow upgrades. Every test opens a HostRun in a using block, so
 * the run is disposed when the test ends. Clicks go through Do, and screens come back through
 * ShowWhen, whose returned dump the assertions search by path and value. Each click follows a
 * ShowWhen on a path it needs, so the order of steps is part of what every test relies on.
 */
using Xunit;

/// <summary>
/// The main city, cards, teams and upgrades, followed from the start with the sample
/// replies of stubs/GameServer/replies/cards.json.
/// </summary>
public class CardsTests
{
    [Fact]
    public void Hire_rewards_list_each_friend_and_collecting_them_pays_the_gold()
    {
        using (HostRun game = HostRun.LoggedIn("cards"))
        {
            // The reward button is first awaited on the main window, then clicked to open the
            // reward list.
            game.ShowWhen("UI Root/MainWindow/Btn_ClimbTowerReward");
            game.Do("click UI Root/MainWindow/Btn_ClimbTowerReward");
            string screen = game.ShowWhen("UI Root/MainRewardWindow/");

            // The reward window lists one row per hire, each with its own title and gold, so both
            // hires must appear in the same dump.
            Assert.Contains("Container_Sweep(Clone)/Lbl_Title: Aria hired your hero", screen);
            Assert.Contains("Container_Sweep(Clone)/Lbl_Gold: 300", screen);
            Assert.Contains("Container_Sweep(Clone)/Lbl_Title: Borin hired your hero", screen);

            // Collect-all is clicked on the reward window, paying every listed row at once.
            game.Do("click UI Root/MainRewardWindow/Btn_AllReceive");
            // Collecting pays the gold into the bar, and the screen that first shows 5450 must
            // also have lost the reward button from the main window.
            screen = game.ShowWhen("Gold/Lbl_Value: 5450");
            Assert.Contains("Gold/Lbl_Value: 5450", screen);
            Assert.DoesNotContain("Btn_ClimbTowerReward", screen);
        }
    }

    [Fact]
    public void The_bars_gold_buys_count_the_day_and_an_energy_buy_fills_the_bar_past_its_maximum()
    {
        using (HostRun game = HostRun.LoggedIn("cards"))
        {
            string bar = "UI Root/PlayerResourceBarWindow/Container_Main/";
            // The guide window is closed before the bar's add buttons are used.
            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            // The first gold buy of the day costs 10 crystal for 6000 gold and lifts the bar from
            // 5000 to 11000.
            game.Do("click " + bar + "Gold/Btn_Add");
            Assert.Contains("Spend 10 crystal for 6000 gold? Bought today: 0", game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure"));
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            game.ShowWhen(bar + "Gold/Lbl_Value: 11000");
            // The day's count of buys rises to 1 and the price with it: 20 crystal for 7000 gold,
            // taking gold from 11000 to 18000 and crystal to 90, which is 120 less the 10 + 20
            // spent.
            game.Do("click " + bar + "Gold/Btn_Add");
            Assert.Contains("Spend 20 crystal for 7000 gold? Bought today: 1", game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure"));
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            Assert.Contains(bar + "Crystal/Lbl_Value: 90", game.ShowWhen(bar + "Gold/Lbl_Value: 18000"));

            // The energy buy ignores the maximum of 62: the 60 held plus the 120 bought shows as
            // 180/62.
            game.Do("click " + bar + "Strength/Btn_Add");
            Assert.Contains("Buy 120 energy for 50 crystals? Bought today: 0", game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure"));
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            game.ShowWhen(bar + "Strength/Lbl_Value: 180/62");
            // With energy already above its maximum, a second buy is refused by a centre tip, and
            // no buy prompt opens.
            game.Do("click " + bar + "Strength/Btn_Add");
            string screen = game.ShowWhen("UI Root/CenterTipsWindow/Lbl_Content");
            Assert.Contains("CenterTipsWindow/Lbl_Content: Your energy is above its maximum.", screen);
            Assert.DoesNotContain("UI Root/SystemPromptWindow/", screen);
        }
    }

    [Fact]
    public void The_hero_button_shows_the_team_leader_and_a_star_up_spends_what_the_star_table_asks()
    {
        using (HostRun game = HostRun.LoggedIn("cards"))
        {
            // CardWindow opens the hero panel on the team leader at level 10, with the evolve
            // container showing the next star's gold and materials.
            string screen = game.CardWindow();

            Assert.Contains("Container_Hero/Lbl_CardName: Ares", screen);
            Assert.Contains("Container_Hero/Lbl_CardLevel: 10", screen);
            Assert.Contains("Container_Evolve/Lbl_SpendGold: 3000", screen);
            Assert.Contains("Container_Evolve/Spt_MaterialTwo/Lbl_Num: 1/1", screen);
            Assert.Contains("UI Root/CardDetailWindow/Lbl_CardNum: 4/60", screen);
            Assert.Contains("Tabs/Tge_Skill/Lbl_Content: Skills", screen);

            // The star-up is paid from the evolve container, then the success window comes up.
            game.Do("click UI Root/CardDetailWindow/Container_Hero/Container_Evolve/Btn_Upgrade");
            screen = game.ShowWhen("UI Root/StarUpSuccessWindow/");
            // After the star-up the evolve panel moves on to the next star, whose gold cost is
            // 4000 instead of 3000.
            Assert.Contains("Container_Evolve/Lbl_SpendGold: 4000", screen);
            Assert.Contains("Container_Evolve/Spt_MaterialOne/Lbl_Num: 4/2", screen);
        }
    }

    [Fact]
    public void A_click_on_an_empty_rune_slot_puts_the_owned_rune_on_and_the_next_slot_counts_one_left()
    {
        using (HostRun game = HostRun.LoggedIn("cards"))
        {
            game.CardWindow();
            // An empty rune slot shows how many matching runes are owned; slot 1 starts at 2.
            string screen = game.ShowWhen("Container_Rune/Rune2/Lbl_Num");
            Assert.Contains("Container_Rune/Rune1/Lbl_Num: 2", screen);

            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            // Putting a rune on slot 1 takes one of the two, so slot 2 then shows 1 and slot 1 no
            // longer has a count label.
            game.Do("click UI Root/CardDetailWindow/Container_Hero/Container_Rune/Rune1");
            screen = game.ShowWhen("Container_Rune/Rune2/Lbl_Num: 1");
            Assert.Contains("Container_Rune/Rune2/Lbl_Num: 1", screen);
            Assert.DoesNotContain("Container_Rune/Rune1/Lbl_Num", screen);

            // The last rune goes on slot 2, which loses its count label and brings up the
            // quality-up button.
            game.Do("click UI Root/CardDetailWindow/Container_Hero/Container_Rune/Rune2");
            screen = game.ShowWhen("Container_Rune/Btn_QualityUp");
            Assert.DoesNotContain("Container_Rune/Rune2/Lbl_Num", screen);
        }
    }

    [Fact]
    public void The_team_button_shows_the_saved_team_and_a_card_swapped_in_changes_the_power_and_saves()
    {
        using (HostRun game = HostRun.LoggedIn("cards"))
        {
            // With team set, CardWindow opens the team window instead of the hero panel.
            string screen = game.CardWindow(team: true);

            Assert.Contains("CardTeamWindow/Lbl_Title: Main team", screen);
            Assert.Contains("Container_Battle/Pos1/ViewCard(Clone)/Lbl_Lv: 5", screen);
            Assert.Contains("CardTeamWindow/Lbl_Power: 1154", screen);

            // Clicking the filled first position and then the third list item swaps the level-5
            // card for a level-3 one, dropping the power by 61, from 1154 to 1093.
            game.Do("click UI Root/CardTeamWindow/Container_Battle/Pos1/ViewCard(Clone)");
            game.Do("click UI Root/CardTeamWindow/UISv_CardList/Panel/Item3");
            screen = game.ShowWhen("Container_Battle/Pos1/ViewCard(Clone)/Lbl_Lv: 3");
            Assert.Contains("CardTeamWindow/Lbl_Power: 1093", screen);

            // Saving closes the team window and leads back to the main window.
            game.Do("click UI Root/CardTeamWindow/Btn_Save");
            screen = game.ShowWhen("UI Root/MainWindow/");
            Assert.DoesNotContain("UI Root/CardTeamWindow/", screen);
        }
    }

    /// <summary>The sample user at level 3, where the upgrade hub and the hallows unlock.</summary>
    const string LevelThree = "{\"replies\":{\"2/1\":[{\"id\":\"2/1\",\"body\":{\"success\":true,\"roles\":[{\"id\":10001,\"name\":\"Newcomer\",\"teamLevel\":3,\"money\":5000,\"crystal\":120,\"activity\":60,\"vipLevel\":0,\"exp\":0,\"iconId\":0}]}}]}}";

    [Fact]
    public void The_upgrade_hub_opens_a_hallow_camp_and_a_node_upgrade_asks_the_next_level_cost()
    {
        // ServerStandIn takes the login and cards reply sets plus LevelThree, whose 2/1 reply
        // gives a role at team level 3 with 5000 money and 120 crystal.
        using (HostRun game = new HostRun(new ServerStandIn("login", "cards", LevelThree)))
        {
            // At level 3 the month's sign-in screen opens over the main window once logged in.
            game.LogIn("UI Root/PlayerResourceBarWindow/Container_Back/Btn_Back");
            // Back closes the sign-in screen, after which the cultivate button on the function bar
            // can be awaited and clicked.
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Back/Btn_Back");
            game.ShowWhen("Btn_Cultivate");
            game.Do("click UI Root/MainWindow/Tge_Function/PanelVertical/Function/Btn_Cultivate");
            game.ShowWhen("UI Root/UpgradeWindow/UISv_Type/Panel/UIGrid/Tge_Hallows");
            game.Do("click UI Root/UpgradeWindow/UISv_Type/Panel/UIGrid/Tge_Hallows");
            string screen = game.ShowWhen("UI Root/UpgradeHallowsWindow/");
            Assert.Contains("001_Hallow/Lbl_Progress: 0/25", screen);

            game.Do("click UI Root/UpgradeHallowsWindow/UISv_TypeList/Panel/UIGrid/001_Hallow");
            screen = game.ShowWhen("UI Root/UpgradeHallowsNodeWindow/Container_Info");
            Assert.Contains("Area1/Node1/Lbl_Progress: 0/5", screen);
            // The currency label reads owned/cost: the role's 5000 money against a first level
            // that costs 1000.
            Assert.Contains("Container_Info/Normal/Currency/Lbl_Num: 5000/1000", screen);
            Assert.Contains("Container_Back/Btn_Back: Gods", screen);

            // One upgrade takes node 1 of area 1 to 1/5, money from 5000 to 4000, and shows that
            // node's next level at 2000.
            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Info/Normal/Btn_Upgrade");
            screen = game.ShowWhen("Area1/Node1/Lbl_Progress: 1/5");
            Assert.Contains("Container_Info/Normal/Currency/Lbl_Num: 4000/2000", screen);
            Assert.Contains("Container_Info/Normal/Grid_Source/0000/Lbl_Num: 2/2", screen);

            // Node 1 of area 2, still at level 0, is selected and upgraded for another 1000,
            // leaving 3000 and showing its next level at 2000, while area 1 keeps its 1/5.
            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Node/Area2/Node1");
            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Info/Normal/Btn_Upgrade");
            screen = game.ShowWhen("Area2/Node1/Lbl_Progress: 1/5");
            Assert.Contains("Area1/Node1/Lbl_Progress: 1/5", screen);
            Assert.Contains("Container_Info/Normal/Currency/Lbl_Num: 3000/2000", screen);
        }
    }
}
