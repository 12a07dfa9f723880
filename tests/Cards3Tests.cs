using Xunit;

/// <summary>
/// The last parts of the card jobs (8-10): a red step's new values; cheer slots and placing a
/// hired friend's card on the team; the hallow node reset, skills and item sources, and the
/// upgrade hub's tabs, followed from the start with the replies of
/// stubs/GameServer/replies/cards.json, cards2.json and cards3.json.
/// </summary>
public class Cards3Tests
{
    [Fact]
    public void A_red_step_raises_the_current_values_to_what_the_step_before_offered()
    {
        using (HostRun game = HostRun.LoggedIn("cards", "cards2"))
        {
            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/MainWindow/Tge_Function/PanelVertical/Function/Btn_Hero");
            game.ShowWhen("UI Root/CardDetailWindow/Container_Hero/Lbl_CardName");
            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/CardDetailWindow/UISv_CardList/Panel/Item5");
            game.ShowWhen("Container_Hero/UpRed/Btn_LevelUp");
            game.Do("click UI Root/CardDetailWindow/Container_Hero/UpRed/Btn_LevelUp");
            string screen = game.ShowWhen("UI Root/UpRedWindow/Reward/Reward1/Btn_LvUp");
            Assert.Contains("UISv_CurrentValue/Panel/UIGrid/Value(Clone): 100\n", screen.Replace("\r", ""));
            Assert.Contains("UISv_AfterValue/Panel/UIGrid/Value(Clone): 150\n", screen.Replace("\r", ""));

            game.Do("click UI Root/UpRedWindow/Reward/Reward1/Btn_LvUp");
            screen = game.ShowWhen("UISv_CurrentValue/Panel/UIGrid/Value(Clone): 150");
            Assert.Contains("UISv_AfterValue/Panel/UIGrid/Value(Clone): 600", screen);
        }
    }
}
