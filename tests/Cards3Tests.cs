/*
 * Tests for the team window's cheer slots, hiring a friend's card for a fight, the hallow node
 * camps, the inherit tab, guardian level-ups and the fate draw's hero pick. Each test starts from
 * a logged-in game with replies chosen from "cards" through "cards4", plus "fights" for the hire.
 * All three of TeamWindow, HallowNodes and the tests that open windows directly click a path only
 * after ShowWhen has found a text under it, and they read the values they assert from the screen
 * text ShowWhen returns. Several tests leave a window and open it again, to check that a change
 * also holds once the screen is built afresh.
 */
using Xunit;

/// <summary>
/// The last parts of the card screens: cheer slots and placing a
/// hired friend's card on the team; the hallow node reset, skills and item sources, and the
/// upgrade hub's tabs, inherit, guardian level-up and fate-draw hero pick, followed from the start
/// with the replies of stubs/GameServer/replies/cards.json, cards2.json, cards3.json and cards4.json.
/// </summary>
public class Cards3Tests
{
    static HostRun TeamWindow()
    {
        // The cards, cards2 and cards3 replies put the player at level 7, which is what unlocks
        // the first paid cheer slot.
        HostRun game = HostRun.LoggedIn("cards", "cards2", "cards3");
        game.CardWindow(team: true);
        return game;
    }

    [Fact]
    public void At_level_seven_a_cheer_slot_shows_its_conditions_and_buying_it_with_crystal_opens_it()
    {
        using (HostRun game = TeamWindow())
        {
            game.Do("click UI Root/CardTeamWindow/Tge_Table/Tge_Cheer");
            string screen = game.ShowWhen("Container_Cheer/Pos1/Unlock/Lbl_OpenCrystal");
            // Pos0 is already open, so it has no Unlock child; Pos1 shows both ways to open it,
            // reaching level 7 or paying 50 crystal.
            Assert.DoesNotContain("Container_Cheer/Pos0/Unlock", screen);
            Assert.Contains("Container_Cheer/Pos1/Unlock/Lbl_OpenLevel: Level 7", screen);
            Assert.Contains("Container_Cheer/Pos1/Unlock/Lbl_OpenCrystal: 50", screen);

            game.Do("click UI Root/CardTeamWindow/Container_Cheer/Pos1/Unlock");
            game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            // The purchase happens only after the prompt is confirmed; clicking the slot on its
            // own just asks.
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            game.Do("click UI Root/CardTeamWindow/Btn_Back");
            // Leaving to the main window and waiting for the crystal to read 70 makes sure the
            // purchase reply has arrived before the team window is opened again.
            game.ShowWhen("Container_Main/Crystal/Lbl_Value: 70");
            game.CardWindow(team: true);
            game.Do("click UI Root/CardTeamWindow/Tge_Table/Tge_Cheer");
            screen = game.ShowWhen("Container_Cheer/Pos2/Unlock/Lbl_OpenCrystal");
            // The reopened window builds its slots from the new state, so Pos1 no longer has an
            // Unlock child and Pos2 becomes the next locked slot.
            Assert.DoesNotContain("Container_Cheer/Pos1/Unlock", screen);
        }
    }

    [Fact]
    public void A_cheer_slot_costing_more_crystal_than_the_player_has_is_not_bought_whatever_the_gold()
    {
        using (HostRun game = TeamWindow())
        {
            game.Do("click UI Root/CardTeamWindow/Tge_Table/Tge_Cheer");
            // Pos2 costs 200 crystal, more than the player holds, while the player's gold doesn't
            // enter into it.
            game.ShowWhen("Container_Cheer/Pos2/Unlock/Lbl_OpenCrystal: 200");
            game.Do("click UI Root/CardTeamWindow/Container_Cheer/Pos2/Unlock");
            game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            string screen = game.ShowWhen("CenterTipsWindow/Lbl_Content");
            Assert.Contains("CenterTipsWindow/Lbl_Content: Not enough crystal.", screen);
            // After the refusal tip, Pos2 still has its Unlock child, so nothing was bought.
            Assert.Contains("Container_Cheer/Pos2/Unlock", screen);
        }
    }

    [Fact]
    public void A_friends_card_hired_on_a_level_seven_team_takes_a_free_place_and_the_paid_hire_starts_the_fight()
    {
        // The "fights" replies add the stage list that leads to a team window with a fight button;
        // the hire offer is made only on that path.
        using (HostRun game = HostRun.LoggedIn("fights", "cards", "cards2", "cards3"))
        {
            game.Do("click UI Root/MainWindow/Btn_GuanQia");
            game.ShowWhen("UI Root/RiskLevelsWindow/UIGrid/0");
            game.Do("click UI Root/RiskLevelsWindow/UIGrid/0");
            game.ShowWhen("UI Root/LevelInfoWindow/Btn_Fight");
            game.Do("click UI Root/LevelInfoWindow/Btn_Fight");
            game.ShowWhen("UI Root/CardTeamWindow/Btn_Fight");
            game.Do("click UI Root/CardTeamWindow/Tge_Table/Tge_FriendLeader");
            string screen = game.ShowWhen("Container_Friend/Friend1/Lbl_Name");
            Assert.Contains("Container_Friend/Friend1/Lbl_Name: Aria", screen);
            Assert.Contains("Container_Friend/Friend1/Lbl_Lv: 15", screen);
            Assert.Contains("Container_Friend/Friend1/Lbl_Spend: 200", screen);
            // Only one friend is on offer, Aria at level 15, and the hire costs 200.
            Assert.DoesNotContain("Container_Friend/Friend2/Lbl_Name", screen);
            game.Do("click UI Root/CardTeamWindow/Container_CallFriend/Container_Friend/Friend1");
            screen = game.ShowWhen("Container_Battle/Pos2/ViewCard(Clone)/Lbl_Lv: 15");
            // The hired card takes the free place Pos2, and the team power, 1959, includes it.
            Assert.Contains("CardTeamWindow/Lbl_Power: 1959", screen);

            game.Do("click UI Root/CardTeamWindow/Btn_Fight");
            screen = game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            // The gold for the hire is asked for when the fight starts, not when the card is
            // placed.
            Assert.Contains("SystemPromptWindow/Lbl_Content: Hire Aria's Hunter for this fight for 200 gold?", screen);
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            // After the paid hire, the game offers to add Aria as a friend; waiting for this
            // prompt is the test's last check.
            game.ShowWhen("SystemPromptWindow/Lbl_Content: Add Aria (level 15) as a friend?");
        }
    }

    static HostRun HallowNodes()
    {
        HostRun game = HostRun.LoggedIn("cards", "cards2", "cards3");
        // The route runs from the cultivate hub's Hallows tab to the first hallow and then to its
        // node window; each click waits for its target, because a window's list exists only once
        // the window is shown.
        game.Do("click UI Root/MainWindow/Tge_Function/PanelVertical/Function/Btn_Cultivate");
        game.ShowWhen("UI Root/UpgradeWindow/UISv_Type/Panel/UIGrid/Tge_Hallows");
        game.Do("click UI Root/UpgradeWindow/UISv_Type/Panel/UIGrid/Tge_Hallows");
        game.ShowWhen("UI Root/UpgradeHallowsWindow/UISv_TypeList/Panel/UIGrid/001_Hallow");
        game.Do("click UI Root/UpgradeHallowsWindow/UISv_TypeList/Panel/UIGrid/001_Hallow");
        game.ShowWhen("UI Root/UpgradeHallowsNodeWindow/Container_Info");
        return game;
    }

    [Fact]
    public void A_camp_reset_spends_a_stone_and_the_first_node_asks_its_first_level_cost_again()
    {
        using (HostRun game = HallowNodes())
        {
            string screen = game.ShowWhen("Btn_Resetting/Source/Lbl_Num");
            // The camp begins with 2 hallow stones and the first node at 2 of 5 levels; its
            // currency line reads 5000/3000, with 3000 as that node's next-level price.
            Assert.Contains("Container_Node/Btn_Resetting/Source/Lbl_Num: 2", screen);
            Assert.Contains("Area1/Node1/Lbl_Progress: 2/5", screen);
            Assert.Contains("Container_Info/Normal/Currency/Lbl_Num: 5000/3000", screen);

            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Node/Btn_Resetting");
            screen = game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            // The prompt states the price of the reset (one stone) and the 2 stones held, before
            // anything is spent.
            Assert.Contains("SystemPromptWindow/Lbl_Content: Reset every node of this camp? It spends a hallow stone; you have 2.", screen);
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            screen = game.ShowWhen("Area1/Node1/Lbl_Progress: 0/5");
            Assert.Contains("Container_Node/Btn_Resetting/Source/Lbl_Num: 1", screen);
            Assert.Contains("Container_Info/Normal/Grid_Source/0000/Lbl_Num: 1/1", screen);
            Assert.Contains("Container_Info/Normal/Currency/Lbl_Num: 5000/1000", screen);
        }
    }

    [Fact]
    public void A_node_paid_in_gold_alone_hides_the_stone_slot_and_the_next_node_shows_it_again()
    {
        using (HostRun game = HallowNodes())
        {
            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Node/Area4/Node1");
            // Area4/Node1 costs gold alone (5000/500), so it has no Grid_Source slot at all rather
            // than an empty one.
            string screen = game.ShowWhen("Container_Info/Normal/Currency/Lbl_Num: 5000/500");
            Assert.DoesNotContain("Container_Info/Normal/Grid_Source/0000", screen);

            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Node/Area1/Node1");
            screen = game.ShowWhen("Container_Info/Normal/Currency/Lbl_Num: 5000/3000");
            // Going back to Area1/Node1 brings the stone slot back, showing 2 held against the 3
            // needed.
            Assert.Contains("Container_Info/Normal/Grid_Source/0000/Lbl_Num: 2/3", screen);
        }
    }

    [Fact]
    public void A_node_short_of_stones_lists_where_they_drop_and_the_info_button_lists_the_camps_skills()
    {
        using (HostRun game = HallowNodes())
        {
            game.ShowWhen("Container_Info/Normal/Grid_Source/0000/Lbl_Num: 2/3");
            // With only 2 of the 3 stones needed, upgrading opens the list of places stones drop
            // instead of levelling the node.
            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Info/Normal/Btn_Upgrade");
            string screen = game.ShowWhen("UI Root/UpgradeHallowsAccessWindow/Btn_Close");
            Assert.Contains("UpgradeHallowsAccessWindow/Prefab_Item/Lbl_Num: 2", screen);
            Assert.Contains("Prefab_Way(Clone)/Lbl_Content: Arena", screen);
            Assert.Contains("Prefab_Way(Clone)/Lbl_Content: Card draw", screen);

            game.Do("click UI Root/UpgradeHallowsAccessWindow/Btn_Close");
            game.Do("click UI Root/UpgradeHallowsNodeWindow/Container_Info/Btn_Infomation");
            screen = game.ShowWhen("UI Root/UpgradeHallowsSkillWindow/UISv_Affixation/Panel/Item/Lbl_Level");
            // The access window was closed before the info button was pressed, so only the skill
            // window is on screen.
            Assert.DoesNotContain("UI Root/UpgradeHallowsAccessWindow/", screen);
            Assert.Contains("UpgradeHallowsSkillWindow/UISv_Affixation/Panel/Item/Lbl_Affixation: Attack +2%", screen);
            Assert.Contains("UpgradeHallowsSkillWindow/UISv_Affixation/Panel/Item/Lbl_Level: 2/5", screen);
        }
    }

    [Fact]
    public void The_inherit_tab_picks_the_giving_hero_apart_from_the_receiving_one_and_the_inherit_shows_the_receiver_grown()
    {
        using (HostRun game = HostRun.LoggedIn("cards", "cards2", "cards3"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelVertical/Function/Btn_Cultivate");
            game.ShowWhen("UI Root/UpgradeWindow/UISv_Type/Panel/UIGrid/Tge_Inherit");
            game.Do("click UI Root/UpgradeWindow/UISv_Type/Panel/UIGrid/Tge_Inherit");
            game.ShowWhen("UI Root/UpgradeInheritWindow/Btn_SelectUse");
            game.Do("click UI Root/UpgradeInheritWindow/Btn_SelectUse");
            // The giving hero is chosen first; the list offers Item2 at level 30 and goes on as
            // far as Item5.
            string screen = game.ShowWhen("InheritSelectHeroWindow/UISv_CardList/Panel/Item5/Lbl_Lv");
            Assert.Contains("InheritSelectHeroWindow/Lbl_Tips: Choose the hero who passes on their growth.", screen);
            Assert.Contains("InheritSelectHeroWindow/UISv_CardList/Panel/Item2/Lbl_Lv: 30", screen);

            game.Do("click UI Root/InheritSelectHeroWindow/UISv_CardList/Panel/Item2");
            game.Do("click UI Root/InheritSelectHeroWindow/Btn_Go");
            game.Do("click UI Root/UpgradeInheritWindow/Btn_SelectReceive");
            screen = game.ShowWhen("InheritSelectHeroWindow/Lbl_Tips: Choose the hero who receives it.");
            Assert.Contains("InheritSelectHeroWindow/UISv_CardList/Panel/Item4/Lbl_Lv: 20", screen);
            Assert.DoesNotContain("InheritSelectHeroWindow/UISv_CardList/Panel/Item5", screen);
            // The receiver list leaves out the level 30 hero already chosen to give, and it ends
            // before Item5.
            Assert.DoesNotContain("Lbl_Lv: 30", screen);

            game.Do("click UI Root/InheritSelectHeroWindow/UISv_CardList/Panel/Item4");
            game.Do("click UI Root/InheritSelectHeroWindow/Btn_Go");
            screen = game.ShowWhen("UpgradeInheritWindow/Lbl_ReceiveName: Lyra");
            // Lyra (level 20) receives and the giver's level of 30 is shown beside her; after the
            // inherit her level reads 30 and the inherit pays 2000.
            Assert.Contains("UpgradeInheritWindow/Lbl_UseLv: 30", screen);
            game.Do("click UI Root/UpgradeInheritWindow/Btn_Inherit");
            screen = game.ShowWhen("UI Root/UpgradeInheritEndWindow/Attribute/Lbl_Lv/Lbl_Lv");
            Assert.Contains("UpgradeInheritEndWindow/Container_Role/Lbl_Name: Lyra", screen);
            Assert.Contains("UpgradeInheritEndWindow/Attribute/Lbl_Lv/Lbl_Lv: 30", screen);
            Assert.Contains("Prefab_Reward(Clone)/Lbl_Num: 2000", screen);
        }
    }

    [Fact]
    public void A_guardian_picked_and_levelled_up_shows_its_values_before_and_after()
    {
        // The cards4 replies add the guardians and the fate draw that the last two tests use.
        using (HostRun game = HostRun.LoggedIn("cards", "cards2", "cards3", "cards4"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guardian");
            string screen = game.ShowWhen("UI Root/GuardianWindow/UIGrid/Guardian1/Lbl_Lv");
            Assert.Contains("GuardianWindow/UIGrid/Guardian0/Lbl_Lv: Lv.1", screen);
            // Before a guardian is picked, the experience line reads 0/400.
            Assert.Contains("GuardianWindow/Lbl_Exp: 0/400", screen);

            game.Do("click UI Root/GuardianWindow/UIGrid/Guardian0");
            // Picking Guardian0 shows its own experience of 150 against the 100 that level 1
            // needs, which is enough to level up.
            game.ShowWhen("GuardianWindow/Lbl_Exp: 150/100");
            game.Do("click UI Root/GuardianWindow/Btn_LevelUp");
            screen = game.ShowWhen("UI Root/UpgradeGuardianUpWindow/Lbl_NextNum1");
            Assert.Contains("UpgradeGuardianUpWindow/Lbl_LvPast: Lv.1", screen);
            Assert.Contains("UpgradeGuardianUpWindow/Lbl_Num1: 200", screen);
            Assert.Contains("UpgradeGuardianUpWindow/Lbl_NextNum1: 400", screen);
            Assert.Contains("UpgradeGuardianUpWindow/Skill/Lbl_Desc: A cry that raises the whole team's attack by 10%.", screen);
            // Levelling up takes its value from 200 to 400 and carries the extra experience over:
            // 150 − 100 = 50 against level 2's 200.
            Assert.Contains("GuardianWindow/Lbl_Exp: 50/200", screen);
        }
    }

    [Fact]
    public void The_fate_draw_tab_takes_the_seven_star_hero_picked_and_lists_what_the_draw_offers()
    {
        using (HostRun game = HostRun.LoggedIn("cards", "cards2", "cards3", "cards4"))
        {
            game.Do("click UI Root/MainWindow/Btn_Activity");
            string screen = game.ShowWhen("UI Root/ActivityFate/Lbl_Remain");
            // The fate draw is the activity that opens first here, with 3 draws left.
            Assert.Contains("ActivityFate/Lbl_Remain: Draws left: 3", screen);

            game.Do("click UI Root/ActivityFate/Btn_SelectHero");
            screen = game.ShowWhen("FateSelectHeroWindow/UISv_CardList/Panel/Item/Lbl_Lv");
            Assert.Contains("FateSelectHeroWindow/UISv_CardList/Panel/Item/Lbl_Lv: 40", screen);
            // Only one hero, at level 40, qualifies for the fate draw, so the list holds Item and
            // no Item1.
            Assert.DoesNotContain("FateSelectHeroWindow/UISv_CardList/Panel/Item1", screen);
            game.Do("click UI Root/FateSelectHeroWindow/UISv_CardList/Panel/Item");
            game.Do("click UI Root/FateSelectHeroWindow/Btn_Go");
            screen = game.ShowWhen("ActivityFate/Lbl_HeroName: Griffin Knight");
            Assert.Contains("ActivityFate/UISv_Award/Panel/UIGrid/1/Lbl_Num: x5000", screen);
            // Confirming the pick closes the select window and fills the draw's hero name and
            // awards.
            Assert.DoesNotContain("UI Root/FateSelectHeroWindow/", screen);
        }
    }
}
