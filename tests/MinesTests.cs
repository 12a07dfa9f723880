using Xunit;

/// <summary>
/// The secret cave and the friends list of the mines (job 18), played from the main window against
/// the replies in stubs/GameServer/replies/guild.json (a level-20 player) and mines.json.
/// </summary>
public class MinesTests
{
    static HostRun MineWindow(params string[] more)
    {
        string[] replies = new string[2 + more.Length];
        replies[0] = "guild";
        replies[1] = "mines";
        more.CopyTo(replies, 2);
        HostRun game = HostRun.LoggedIn(replies);
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
        game.ShowWhen("Panel/Container_Mine");
        game.Do("click UI Root/ChallengeWindow/UISv_Select/Panel/Container_Mine");
        game.ShowWhen("Mine/02/Btn_Enter");
        game.Do("click UI Root/MineSelectWindow/Mine/02/Btn_Enter");
        game.ShowWhen("Mysterious/UIPrg_progress/Lbl_Content: 4/9");
        return game;
    }

    [Fact]
    public void The_secret_cave_shows_its_slots_and_opening_one_gives_its_reward_and_moves_the_cave_on()
    {
        using (HostRun game = MineWindow())
        {
            game.Do("click UI Root/MineWindow/Mysterious");
            string screen = game.ShowWhen("MineMysteriousWindow/Grid/4/Lbl_Name");
            Assert.Contains("MineMysteriousWindow/Grid/2/Lbl_Num: 500", screen);
            Assert.Contains("MineMysteriousWindow/Grid/4/Lbl_Name: Mira", screen);
            Assert.DoesNotContain("MineMysteriousWindow/Grid/5/Lbl_Num", screen);
            Assert.Contains("MineMysteriousWindow/Btn_Sure/Lbl_Money: 50", screen);

            game.Do("click UI Root/MineMysteriousWindow/Grid/5");
            game.Do("click UI Root/MineMysteriousWindow/Btn_Sure");
            screen = game.ShowWhen("UI Root/GetRewardWindow/");
            Assert.Contains("MineMysteriousWindow/Grid/5/Lbl_Num: 3", screen);
            Assert.Contains("GetRewardWindow/UIGrid/0/Lbl_Num: x3", screen);
            // The mine window hears the new count of opened slots (OnModifySecretMineNum).
            Assert.Contains("MineWindow/Mysterious/UIPrg_progress/Lbl_Content: 5/9", screen);
        }
    }

    [Fact]
    public void Opening_an_own_secret_slot_that_costs_more_crystals_than_owned_offers_the_recharge()
    {
        const string dear = "{\"replies\": {\"32/24\": [{\"id\": \"32/24\", \"body\": {\"result\": 0, \"slots\": [{\"slotId\": 0, \"isOpen\": false}], \"boxes\": [], \"price\": 150, \"canExploreTimes\": 3}}, {\"id\": \"32/29\", \"body\": {\"price\": 150}}]}}";
        using (HostRun game = MineWindow(dear))
        {
            game.Do("click UI Root/MineWindow/Mysterious");
            game.ShowWhen("MineMysteriousWindow/Btn_Sure/Lbl_Money: 150");
            game.Do("click UI Root/MineMysteriousWindow/Btn_Sure");
            string screen = game.ShowWhen("UI Root/SystemPromptWindow/");
            Assert.Contains("Not enough crystals. Recharge now?", screen);
            Assert.DoesNotContain("UI Root/GetRewardWindow/", screen);
        }
    }
}
