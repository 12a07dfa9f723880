using Xunit;

/// <summary>
/// The rest of the card jobs (8-10): rune quality-up, awakening, skills and the red upgrade on the
/// card detail; cheer slots, hire and fight on the team; the hallow node reset, skills and sources,
/// followed from the start with the replies of stubs/GameServer/replies/cards.json and cards2.json.
/// </summary>
public class Cards2Tests
{
    static HostRun HeroWindow()
    {
        HostRun game = HostRun.LoggedIn("cards", "cards2");
        game.Do("click UI Root/NpcGuideWindow/Btn_Close");
        game.Do("click UI Root/MainWindow/Tge_Function/PanelVertical/Function/Btn_Hero");
        game.ShowWhen("UI Root/CardDetailWindow/Container_Hero/Lbl_CardName");
        return game;
    }

    [Fact]
    public void With_every_rune_of_its_quality_on_a_card_raises_its_quality_and_shows_the_result()
    {
        using (HostRun game = HeroWindow())
        {
            string screen = game.ShowWhen("Container_Rune/Btn_QualityUp");
            Assert.DoesNotContain("Container_Rune/Btn_PreView", screen);

            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/CardDetailWindow/Container_Hero/Container_Rune/Btn_QualityUp");
            screen = game.ShowWhen("UI Root/QualityUpSuccessWindow/");
            Assert.Contains("QualityUpSuccessWindow/Lbl_Name: Ares+1", screen);
            Assert.Contains("Container_Hero/Lbl_CardName: Ares+1", screen);
            Assert.DoesNotContain("Container_Rune/Btn_QualityUp", screen);
        }
    }
}
