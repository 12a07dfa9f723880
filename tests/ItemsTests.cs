/*
 * Drives the recycle window (sell, break down and merge) and the bag through HostRun with the
 * "items" reply set, checking the "path: text" lines that Show and ShowWhen return. OpenRecyle
 * logs in and opens the recycle window on its sell tab. The break-down and merge tests switch tabs
 * with the Tge_ toggles, select the first item, press that tab's Btn_Recyle and read the outcome
 * from RecyleSuccessWindow. The merge test logs in on its own because it adds a reply to the set.
 * The bag tests follow an item into the gift box window and into the card draw window.
 */
using Xunit;

public class ItemsTests
{
    /// <summary>
    /// The path prefix of every recycle window element; each test appends the tab container and the
    /// element name.
    /// </summary>
    const string Recyle = "UI Root/RecyleWindow/";

    /// <summary>
    /// Returns once the sell tab's Btn_Recyle is on screen, so callers always start on the sell
    /// tab.
    /// </summary>
    static HostRun OpenRecyle()
    {
        HostRun game = HostRun.LoggedIn("items");
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Recyle");
        game.ShowWhen(Recyle + "Content_Sell/Btn_Recyle");
        return game;
    }

    [Fact]
    public void Selling_a_chosen_card_shows_the_gold_it_gave_and_takes_it_off_the_list()
    {
        using (HostRun game = OpenRecyle())
        {
            string list = game.Show();
            // The trailing space after Item1 matches the row's own line and not child lines such
            // as Item1/Lbl_Name. That way the DoesNotContain after the sale shows the whole row is
            // gone.
            Assert.Contains(Recyle + "Content_Sell/UISv_Item/Item1 ", list);

            // Clicking Item selects the first row: Lbl_Amount counts the selection, 1 now and 0
            // once the card is sold.
            game.Do("click " + Recyle + "Content_Sell/UISv_Item/Item");
            Assert.Contains(Recyle + "Content_Sell/Lbl_Amount: 1", game.Show());
            game.Do("click " + Recyle + "Content_Sell/Btn_Recyle");
            string screen = game.ShowWhen("UI Root/RecyleSuccessWindow/Spt_Bg/Lbl_Title");

            Assert.Contains("UI Root/RecyleSuccessWindow/Spt_Bg/Lbl_Title: Sold", screen);
            // Selling the one selected card gives 300 gold and removes one entry, so the list no
            // longer reaches a second row, Item1.
            Assert.Contains("UI Root/RecyleSuccessWindow/Resources/Lbl_Gold: 300", screen);
            Assert.DoesNotContain(Recyle + "Content_Sell/UISv_Item/Item1 ", screen);
            Assert.Contains(Recyle + "Content_Sell/Lbl_Amount: 0", screen);
        }
    }

    [Fact]
    public void Breaking_equipment_shows_the_break_title_and_what_it_gave()
    {
        using (HostRun game = OpenRecyle())
        {
            // Tge_Resolve switches to the break-down tab. Its first item is selected and broken
            // down, giving 2 of the result in row 00000000 and 150 gold.
            game.Do("click " + Recyle + "Tge_Resolve");
            game.ShowWhen(Recyle + "Content_Resolve/UISv_Item/Item");
            game.Do("click " + Recyle + "Content_Resolve/UISv_Item/Item");
            game.Do("click " + Recyle + "Content_Resolve/Btn_Recyle");
            string screen = game.ShowWhen("UI Root/RecyleSuccessWindow/Spt_Bg/Lbl_Title");

            Assert.Contains("UI Root/RecyleSuccessWindow/Spt_Bg/Lbl_Title: Broken down", screen);
            Assert.Contains("UI Root/RecyleSuccessWindow/UISv_Item/Panel/00000000/Lbl_Num: 2", screen);
            Assert.Contains("UI Root/RecyleSuccessWindow/Resources/Lbl_Gold: 150", screen);
        }
    }

    [Fact]
    public void A_failed_merge_shows_the_failure_title_and_the_failure_object_with_its_chips()
    {
        // Reply JSON for the merge request, keyed by its id, with success false, gold 0 and
        // chipnum 4. Passed to LoggedIn together with the items set, it answers the merge click
        // below.
        string failed = "{\"replies\":{\"8/17\":[{\"id\":\"8/17\",\"body\":{\"success\":false,\"type\":1,\"gold\":0,\"successobjid\":3001,\"failedobjid\":3002,\"failedchip\":3101,\"chipnum\":4}}]}}";
        using (HostRun game = HostRun.LoggedIn("items", failed))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Recyle");
            game.ShowWhen(Recyle + "Tge_Merge");
            game.Do("click " + Recyle + "Tge_Merge");
            game.ShowWhen(Recyle + "Content_Merge/UISv_Item/Item");
            game.Do("click " + Recyle + "Content_Merge/UISv_Item/Item");
            game.Do("click " + Recyle + "Content_Merge/Btn_Recyle");
            string screen = game.ShowWhen("UI Root/RecyleSuccessWindow/Spt_Bg/Lbl_Title");

            Assert.Contains("UI Root/RecyleSuccessWindow/Spt_Bg/Lbl_Title: The merge failed", screen);
            // The chip count 4 from the reply shows in the second result row, 00000001.
            Assert.Contains("UI Root/RecyleSuccessWindow/UISv_Item/Panel/00000001/Lbl_Num: 4", screen);
            // The reply's gold is 0, and the result window has no gold label at all.
            Assert.DoesNotContain("UI Root/RecyleSuccessWindow/Resources/Lbl_Gold", screen);
        }
    }

    [Fact]
    public void Using_a_gift_box_from_the_bag_opens_its_prizes_and_offers_the_next_box()
    {
        using (HostRun game = HostRun.LoggedIn("items"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Bag");
            // Bag slot 2 holds 3 gift boxes. Using one opens the chest window with prizes of 2000
            // and 3, and Btn_OpenAgain offers the next box.
            game.ShowWhen("UI Root/BagWindow/UISv_Item/UIGrid/2/Lbl_Num: 3");
            game.Do("click UI Root/BagWindow/UISv_Item/UIGrid/2");
            game.ShowWhen("UI Root/BagUseWindow/Btn_Use");
            game.Do("click UI Root/BagUseWindow/Btn_Use");
            string screen = game.ShowWhen("UI Root/OpenChestsWindow/Btn_Confirm");

            Assert.Contains("UI Root/OpenChestsWindow/Prefab_Reward(Clone)/Lbl_Num: 2000", screen);
            Assert.Contains("UI Root/OpenChestsWindow/Prefab_Reward(Clone)/Lbl_Num: 3", screen);
            Assert.Contains("UI Root/OpenChestsWindow/Btn_OpenAgain", screen);
        }
    }

    [Fact]
    public void The_card_draw_source_opens_the_draw_screen_at_its_prices_and_its_free_draw_shows_the_card()
    {
        using (HostRun game = HostRun.LoggedIn("items"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Bag");
            // Bag slot 1 holds 2 Rune. Clicking it lists where the item comes from: Card draw in
            // row 00000000 and Arena in row 00000001.
            game.ShowWhen("UI Root/BagWindow/UISv_Item/UIGrid/1/Lbl_Num: 2");
            game.Do("click UI Root/BagWindow/UISv_Item/UIGrid/1");
            string sources = game.ShowWhen("UI Root/ItemAccessWindow/UISv_Activity/Panel/00000001/Lbl_Content");
            Assert.Contains("UI Root/ItemAccessWindow/Role_Head/Lbl_Name: Rune", sources);
            Assert.Contains("UI Root/ItemAccessWindow/Role_Head/Lbl_Number: 2", sources);
            Assert.Contains("UI Root/ItemAccessWindow/UISv_Activity/Panel/00000000/Lbl_Content: Card draw", sources);
            Assert.Contains("UI Root/ItemAccessWindow/UISv_Activity/Panel/00000001/Lbl_Content: Arena", sources);
            game.Do("click UI Root/ItemAccessWindow/UISv_Activity/Panel/00000000");
            // Following the card draw source opens the draw window with the normal ten-draw at
            // 90000, the rare ten-draw at 2500 and one free rare single draw.
            string draw = game.ShowWhen("UI Root/DivinationWindow/Container_Rare/Btn_DrawOnce/Lbl_Cost");

            Assert.Contains("UI Root/DivinationWindow/Container_Normal/Btn_DrawTen/Lbl_Cost: 90000", draw);
            Assert.Contains("UI Root/DivinationWindow/Container_Rare/Btn_DrawOnce/Lbl_Cost: Free: 1", draw);
            Assert.Contains("UI Root/DivinationWindow/Container_Rare/Btn_DrawTen/Lbl_Cost: 2500", draw);

            game.Do("click UI Root/DivinationWindow/Container_Rare/Btn_DrawOnce");
            string result = game.ShowWhen("UI Root/DivinationResultWindow/Panel_Cards/Btn_Again");
            Assert.Contains("Panel_Cards/ViewCard(Clone)/Lbl_Name: Goblin King", result);

            game.Do("click UI Root/DivinationResultWindow/Panel_Cards/Btn_Confirm");
            // After confirming, the rare single draw costs 280 instead of "Free: 1", which shows
            // the free draw was used.
            game.ShowWhen("UI Root/DivinationWindow/Container_Rare/Btn_DrawOnce/Lbl_Cost: 280");
        }
    }
}
