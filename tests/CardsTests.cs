using Xunit;

/// <summary>
/// The main city, cards, teams and upgrades (jobs 7-10), followed from the start with the sample
/// replies of stubs/GameServer/replies/cards.json.
/// </summary>
public class CardsTests
{
    [Fact]
    public void Hire_rewards_list_each_friend_and_collecting_them_pays_the_gold()
    {
        using (HostRun game = HostRun.LoggedIn("cards"))
        {
            game.ShowWhen("UI Root/MainWindow/Btn_ClimbTowerReward");
            game.Do("click UI Root/MainWindow/Btn_ClimbTowerReward");
            string screen = game.ShowWhen("UI Root/MainRewardWindow/");

            Assert.Contains("Container_Sweep(Clone)/Lbl_Title: Aria hired your hero", screen);
            Assert.Contains("Container_Sweep(Clone)/Lbl_Gold: 300", screen);
            Assert.Contains("Container_Sweep(Clone)/Lbl_Title: Borin hired your hero", screen);

            game.Do("click UI Root/MainRewardWindow/Btn_AllReceive");
            screen = game.ShowWhen("Gold/Lbl_Value: 5450");
            Assert.Contains("Gold/Lbl_Value: 5450", screen);
            Assert.DoesNotContain("Btn_ClimbTowerReward", screen);
        }
    }
}
