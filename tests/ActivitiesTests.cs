using System.Linq;
using Xunit;

/// <summary>Activities, VIP, chests, challenge hub and chat, reached from the main window with the
/// replies of stubs/GameServer/replies/activities.json.</summary>
public class ActivitiesTests
{
    /// <summary>The path of the activity tab of that type (its name starts with its sort key).</summary>
    static string Tab(string screen, string type)
    {
        // Each line is trimmed, and the first button line under the activity list whose name ends
        // in the type is the one taken. For example, "UI
        // Root/ActivityWindow/UISv_ActivityList/Panel/a0414484647VipRewardActivity [button]"
        // becomes that path without " [button]", which can then be clicked. LINQ's First throws
        // when no line matches, so the test fails at this point when the tab is missing.
        return screen.Split('\n').Select(l => l.Trim())
            .First(l => l.StartsWith("UI Root/ActivityWindow/UISv_ActivityList/Panel/") && l.EndsWith(type + " [button]"))
            .Replace(" [button]", "");
    }

    /// <summary>The player of activities.json, not yet checked in today: the login opens the
    /// check-in, whose back button leads to the city.</summary>
    static HostRun InCity(params string[] versionFlagsOn)
    {
        // The version flags switch on build-specific features; the limited draw test passes
        // "ruFaceBook" here to get the share offer.
        HostRun game = new HostRun(new ServerStandIn("login", "activities"), versionFlagsOn);
        // LogIn returns once the sign button's path is on screen (the first test reads the
        // check-in labels from its result), so the back click below always finds the check-in
        // window open.
        game.LogIn("UI Root/ActivitySingIn/Btn_Sign");
        game.Do("click UI Root/PlayerResourceBarWindow/Container_Back/Btn_Back");
        game.ShowWhen("UI Root/MainWindow/");
        return game;
    }

    static HostRun ActivityTab(string type, params string[] versionFlagsOn)
    {
        HostRun game = InCity(versionFlagsOn);
        game.Do("click UI Root/MainWindow/Btn_Activity");
        // This waits until the tab buttons are listed, because Tab searches only the screen text
        // it is given.
        string screen = game.ShowWhen(type + " [button]");
        game.Do("click " + Tab(screen, type));
        return game;
    }

    [Fact]
    public void Not_yet_checked_in_the_login_opens_the_check_in_and_signing_counts_the_day()
    {
        using (HostRun game = new HostRun(new ServerStandIn("login", "activities")))
        {
            // Before signing in, this month's count is 2, and day 1 of the grid pays 5000.
            string before = game.LogIn("UI Root/ActivitySingIn/Btn_Sign");
            Assert.Contains("Lbl_CountSignNUM: Checked in 2 times this month", before);
            Assert.Contains("Grd_Day/1/Item/Lbl_Num: 5000", before);

            game.Do("click UI Root/ActivitySingIn/Btn_Sign");
            // Signing raises the count from 2 to 3 and removes the sign button, so the same day
            // can't be signed twice.
            string after = game.ShowWhen("Checked in 3 times");

            Assert.Contains("Lbl_CountSignNUM: Checked in 3 times this month", after);
            Assert.DoesNotContain("UI Root/ActivitySingIn/Btn_Sign", after);
        }
    }

    [Fact]
    public void The_activity_centre_lists_the_running_activities_and_the_crystal_wheel_pays_the_drawn_grid()
    {
        using (HostRun game = InCity())
        {
            game.Do("click UI Root/MainWindow/Btn_Activity");
            string screen = game.ShowWhen("UI Root/ActivityCrystalDraw/");

            Assert.Contains("ActivateDraw/Checkmark/Lbl_NewName: Crystal Wheel", screen);
            Assert.Contains("ActLoginSevenDay/Checkmark/Lbl_NewName: Seven-Day Login", screen);
            // Today's draw is still free, so the single-draw button shows a free count instead of
            // a price; ten draws cost 450.
            Assert.Contains("UI Root/ActivityCrystalDraw/Btn_Go/Lbl_Free: 1", screen);
            Assert.Contains("UI Root/ActivityCrystalDraw/Btn_GoTen/Lbl_Cost: 450", screen);
            Assert.Contains("Texture_Bg/Panel/Reward3/Lbl_Num: 3000", screen);

            game.Do("click UI Root/ActivityCrystalDraw/Btn_Go");
            Assert.Contains("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num: x3000", game.ShowWhen("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num"));
            game.Do("click UI Root/GetRewardWindow/Btn_Close");
            // Once the free draw is used, the single-draw button loses Lbl_Free and shows its
            // price of 50 in its place.
            Assert.DoesNotContain("Btn_Go/Lbl_Free", game.ShowWhen("UI Root/ActivityCrystalDraw/Btn_Go/Lbl_Cost: 50"));
        }
    }

    /// <summary>In a build with the share (ruFaceBook), a rare card new to the manual (3/4) is
    /// offered for a share once its effect has shown it.</summary>
    [Fact]
    public void The_limited_draw_shows_rank_and_its_reward_tier_and_a_new_rare_card_offers_the_share()
    {
        using (HostRun game = ActivityTab("eAT_TimeLimitDrawCard", "ruFaceBook"))
        {
            // The score (120), the rank (12) and the first reward tier (20000) come from the
            // activity's reply; the single draw costs 300.
            string screen = game.ShowWhen("Info/Lbl_Rank");
            Assert.Contains("Info/Lbl_Score: My score: 120", screen);
            Assert.Contains("Info/Lbl_Rank: Rank 12", screen);
            Assert.Contains("Info/RewardList/Prefab_Reward1/Lbl_Num: 20000", screen);
            Assert.Contains("Lbl_TimeFree/Lbl_Cost: 300", screen);

            game.Do("click UI Root/ActivityDivination/Btn_DrawOnce");
            // The share window opens only after the drawn card's effect has shown it, so the test
            // waits for Btn_Share rather than for the card.
            string result = game.ShowWhen("UI Root/ShareRewardWindow/Btn_Share");
            Assert.Contains("Panel_Cards/ViewCard(Clone)/Lbl_Name: Ares", result);
            Assert.Contains("Btn_Again/Lbl_SpendOne: 300", result);
            Assert.Contains("UI Root/ShareRewardWindow/UISv_Reward/Panel/UIGrid/00000000/Lbl_Num: 1000", result);
        }
    }

    /// <summary>The KR build's limited draw prices its draws with the activity draw's costs
    /// (RefRandomCard 4).</summary>
    [Fact]
    public void The_limited_reward_draw_prices_its_draws_with_the_activity_draw_costs()
    {
        using (HostRun game = ActivityTab("ActTimeLimitRewardDraw"))
        {
            string screen = game.ShowWhen("UI Root/ActivityDivinationKoKr/Btn_DrawTen/Lbl_Cost");
            Assert.Contains("UI Root/ActivityDivinationKoKr/Btn_DrawOnce/Lbl_Cost: 300", screen);
            // The ten-draw price of 2700 is nine times the single price of 300, the pair of costs
            // the activity draw uses.
            Assert.Contains("UI Root/ActivityDivinationKoKr/Btn_DrawTen/Lbl_Cost: 2700", screen);
        }
    }

    [Fact]
    public void The_recharge_lottery_pays_the_slot_of_the_drawn_grid_and_counts_the_draw()
    {
        using (HostRun game = ActivityTab("ActRechargeLottery"))
        {
            string screen = game.ShowWhen("UI Root/ActivityRechargeDraw/Btn_Go");
            // Lbl_SurplusTime counts the draws made out of the 5 allowed; one draw below moves it
            // from 1/5 to 2/5.
            Assert.Contains("Information/Lbl_SurplusTime: 1/5", screen);
            Assert.Contains("UI Root/ActivityRechargeDraw/Lbl_Time: 2", screen);

            game.Do("click UI Root/ActivityRechargeDraw/Btn_Go");
            string result = game.ShowWhen("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num");
            // The reward window pays the slot of the grid the server drew, here 8000.
            Assert.Contains("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num: x8000", result);
            Assert.Contains("Information/Lbl_SurplusTime: 2/5", result);
        }
    }

    [Fact]
    public void A_dream_gift_shows_its_contents_and_the_days_buy_count()
    {
        using (HostRun game = ActivityTab("DreamGift"))
        {
            string gift = "UI Root/ActivityDreamGift/UISv_GiftList/Panel/UIGrid/Prefab_Gift(Clone)";
            // Today's buy count of the dream gift starts at 0 of its daily limit of 3.
            Assert.Contains(gift + "/Lbl_Limit: Today 0/3", game.ShowWhen(gift + "/Lbl_Limit"));

            game.Do("click " + gift);
            string buy = game.ShowWhen("UI Root/DreamGiftBuyWindow/Btn_Get");
            Assert.Contains("UI Root/DreamGiftBuyWindow/Lbl_Name: Hero Supply Pack", buy);
            Assert.Contains("Container_ChestDesc/Panel/Item/Lbl_Num: 10000", buy);
        }
    }

    [Fact]
    public void Seven_day_login_marks_the_days_by_what_was_picked_up_and_picking_up_shows_the_prize()
    {
        using (HostRun game = ActivityTab("ActLoginSevenDay"))
        {
            string rows = "UI Root/ActivitySevenLogin/UISv_Login/Panel/UIGrid/";
            // Rows whose names start with "a" carry a button that matches their state: Get (day 2,
            // ready now), TomorrowGet (day 3) or GetAgain (day 4). Day 1, under the "b" prefix,
            // has no button at all.
            string screen = game.ShowWhen(rows + "a0000000002/Btn_Get");
            Assert.DoesNotContain(rows + "b0000000001/Btn_", screen);
            Assert.Contains(rows + "a0000000003/Btn_TomorrowGet", screen);
            Assert.Contains(rows + "a0000000004/Btn_GetAgain", screen);

            game.Do("click " + rows + "a0000000002/Btn_Get");
            string prize = game.ShowWhen("UI Root/GetRewardWindow/UIGrid/1/Lbl_Num");
            Assert.Contains("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num: x5000", prize);
            Assert.Contains("UI Root/GetRewardWindow/UIGrid/1/Lbl_Num: x50", prize);
            game.Do("click UI Root/GetRewardWindow/Btn_Close");
            // After the pick-up, day 2 appears under the "b" prefix as day 1 does, and its Get
            // button is gone.
            Assert.DoesNotContain(rows + "a0000000002/Btn_Get", game.ShowWhen(rows + "b0000000002/Lbl_Time"));
        }
    }

    /// <summary>The VIP reward activity's tab (activities.json) opens its gift rules; the tab it
    /// replaces closes its panel.</summary>
    [Fact]
    public void The_vip_reward_tab_lists_each_levels_welfare_gift_in_place_of_the_tab_before()
    {
        using (HostRun game = InCity())
        {
            game.Do("click UI Root/MainWindow/Btn_Activity");
            game.Do("click " + Tab(game.ShowWhen("UI Root/ActivityCrystalDraw/"), "VipRewardActivity"));
            string rows = "UI Root/VipGiftRewardRuleWindow/UISv_WelfareGift/Panel/UIGrid/";
            string rules = game.ShowWhen(rows + "00000003/Lbl_Vip");

            // Switching to the VIP tab closes the crystal wheel's panel, which was the tab open
            // before it.
            Assert.DoesNotContain("UI Root/ActivityCrystalDraw/", rules);
            Assert.Contains("UISv_ActivityList/Panel/a0414484647VipRewardActivity/Checkmark/Lbl_NewName: VIP Rewards", rules);
            // Each VIP level has its own grid row: row 00000000 is VIP0, and rows 2 and 3 show
            // their reward amounts, 6000 and 80.
            Assert.Contains(rows + "00000000/Lbl_Vip: VIP0", rules);
            Assert.Contains(rows + "00000002/Prefab_Reward5/Lbl_Num: 6000", rules);
            Assert.Contains(rows + "00000003/Prefab_Reward6/Lbl_Num: 80", rules);
        }
    }
}
