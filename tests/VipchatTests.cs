/*
 * Opens the VIP, crystal shop, challenge hub and chat screens after a login with the vipchat reply
 * set, and checks their labels. Vip reaches the VIP window through the crystal shop and returns
 * without waiting, so each caller waits for the label it reads. When the VipUp reply JSON is added
 * to the setup, the server reports a level up, and the level-up window opens with no click.
 */
using Xunit;

/// <summary>VIP, the crystal shop, challenge hub and chat, reached from the main window with the replies of
/// stubs/GameServer/replies/vipchat.json.</summary>
public class VipchatTests
{
    /// <summary>The server's notice that the VIP level went up to 1, sent with the main window's buff query.</summary>
    const string VipUp = "{\"replies\":{\"1/204\":[{\"id\":\"1/204\",\"body\":{}},{\"id\":\"2/6\",\"body\":{\"vipLevel\":1,\"vipExp\":60}}]}}";

    static HostRun Vip()
    {
        HostRun game = HostRun.LoggedIn("vipchat");
        game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/Crystal/Btn_Add");
        game.ShowWhen("UI Root/ShopBuyCrystalWindow/Btn_Vip");
        // Returns right after the click; callers wait for the VIP window themselves.
        game.Do("click UI Root/ShopBuyCrystalWindow/Btn_Vip");
        return game;
    }

    [Fact]
    public void The_vip_screen_shows_the_level_what_the_next_takes_and_the_privileges_page_by_page()
    {
        using (HostRun game = Vip())
        {
            string screen = game.ShowWhen("UI Root/VipWindow/Lbl_VipLevel");
            Assert.Contains("UI Root/VipWindow/Lbl_VipLevel: VIP0", screen);
            // At VIP0 the next level needs 60, which matches the 0/60 bar.
            Assert.Contains("Container_Info/Lbl_RechargeMoreValue: 60", screen);
            Assert.Contains("UIPrg_Vip/Lbl_Content: 0/60", screen);
            Assert.Contains("UISv_VipInfo/Panel/UIGrid/2: Buy energy 2 times", screen);

            // Btn_Right turns to the next level's privileges page; the wait keys on that page's
            // title.
            game.Do("click UI Root/VipWindow/Btn_Right");
            string next = game.ShowWhen("VIP 1 privileges");
            Assert.Contains("UISv_VipInfo/Panel/UIGrid/2: Buy energy 3 times", next);
            // A privilege of a higher level does not appear on the VIP 1 page.
            Assert.DoesNotContain("Buy skill points 1 time", next);
            // Before the player reaches VIP 1, its gift button states the level it needs instead
            // of Buy.
            Assert.Contains("Btn_Receive/Lbl_Content: Reach VIP 1 to buy", next);
        }
    }

    [Fact]
    public void A_vip_level_up_lists_what_the_new_level_adds_and_its_gift_button_opens_that_level()
    {
        // VipUp follows vipchat and carries the level 1 and 60 experience that the up window
        // reports.
        using (HostRun game = HostRun.LoggedIn("vipchat", VipUp))
        {
            string up = game.ShowWhen("UI Root/VIPUpWindow/Btn_ToGitf");
            Assert.Contains("UI Root/VIPUpWindow/UISv_VipInfo/Lbl_Title: VIP 1 privileges", up);
            Assert.Contains("UISv_VipInfo/Panel/UIGrid/2: Buy energy 3 times a day", up);
            // Only what VIP 1 adds is listed, so a later privilege must not appear.
            Assert.DoesNotContain("Elite level resets", up);

            game.Do("click UI Root/VIPUpWindow/Btn_ToGitf");
            string vip = game.ShowWhen("UI Root/VipWindow/Lbl_VipLevel");
            Assert.DoesNotContain("UI Root/VIPUpWindow/", vip);
            Assert.Contains("UI Root/VipWindow/Lbl_VipLevel: VIP1", vip);
            // At VIP1 with 60 experience, the next level needs 240 more.
            Assert.Contains("Container_Info/Lbl_RechargeMoreValue: 240", vip);
            Assert.Contains("UI Root/VipWindow/Btn_Receive/Lbl_Content: Buy", vip);
        }
    }

    [Fact]
    public void Taking_the_free_vip_0_gift_shows_its_rewards_and_marks_it_purchased()
    {
        using (HostRun game = Vip())
        {
            Assert.Contains("Btn_Receive/Lbl_Content: Buy", game.ShowWhen("UI Root/VipWindow/Btn_Receive/Lbl_Content"));
            game.Do("click UI Root/VipWindow/Btn_Receive");
            // Waiting for the second reward row means both rewards are listed before the first
            // one, x5000, is checked.
            string got = game.ShowWhen("UI Root/GetRewardWindow/UIGrid/1/Lbl_Num");
            Assert.Contains("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num: x5000", got);
            // The gift button turns to Purchased in the same snapshot.
            Assert.Contains("UI Root/VipWindow/Btn_Receive/Lbl_Content: Purchased", got);
        }
    }

    [Fact]
    public void The_crystal_shop_lists_the_recharge_goods_with_their_prices()
    {
        using (HostRun game = HostRun.LoggedIn("vipchat"))
        {
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/Crystal/Btn_Add");
            string rows = "UI Root/ShopBuyCrystalWindow/UISv_Goods/UIGrid/";
            // Waits for the third row's price, so all three rows are filled before they are
            // checked.
            string shop = game.ShowWhen(rows + "2/Btn_Buy/Lbl_Price");
            Assert.Contains(rows + "0/Lbl_Name: 60 Crystals", shop);
            Assert.Contains(rows + "1/Btn_Buy/Lbl_Price: 30", shop);
            Assert.Contains(rows + "2/Lbl_Name: 980 Crystals", shop);
        }
    }

    [Fact]
    public void The_challenge_hub_shows_tower_trials_and_the_world_boss_countdown_and_booking_asks_for_vip_3()
    {
        using (HostRun game = HostRun.LoggedIn("vipchat"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
            string panel = "UI Root/ChallengeWindow/UISv_Select/Panel/";
            string hub = game.ShowWhen(panel + "Container_WorldBoss/Btn_PreFight/Lbl_Cost");
            Assert.Contains(panel + "Container_ClimbTower/Lbl_Level: Best: floor 35", hub);
            Assert.Contains(panel + "Container_ClimbTower/Lbl_RankValue: 12", hub);
            Assert.Contains(panel + "Container_Trial/Lbl_TipTimes: 3", hub);
            // Only the fixed part of the countdown is matched, because its digits change while the
            // test runs.
            Assert.Contains(panel + "Container_WorldBoss/Lbl_RankValue/Lbl_Rank: World boss in 00:", hub);
            Assert.Contains(panel + "Container_WorldBoss/Btn_PreFight/Lbl_Cost: 10", hub);

            game.Do("click " + panel + "Container_WorldBoss/Btn_PreFight");
            // Booking at 10 crystals is refused below VIP 3 with a centred tip.
            Assert.Contains("UI Root/CenterTipsWindow/Lbl_Content: Needs VIP 3.", game.ShowWhen("Needs VIP"));
        }
    }

    [Fact]
    public void The_chat_lists_the_latest_world_messages_with_sender_and_vip()
    {
        using (HostRun game = HostRun.LoggedIn("vipchat"))
        {
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/Btn_Chat");
            string rows = "UI Root/ChatWindow/Group_0/UISv_Chat/Panel/";
            // Rows are keyed by these ids; waiting for the later row's content means both rows are
            // present before the earlier one is checked.
            string chat = game.ShowWhen(rows + "01700000060/Lbl_Content");
            Assert.Contains(rows + "01700000000/Lbl_Content: Anyone up for the world boss tonight?", chat);
            Assert.Contains(rows + "01700000000/Prefab_PlayerGroup/Lbl_Vip: VIP3", chat);
            Assert.Contains(rows + "01700000060/Lbl_Name: Newcomer", chat);
        }
    }
}
