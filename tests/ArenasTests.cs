using Xunit;

public class ArenasTests
{
    const string Hub = "UI Root/ArenaSelectWindow/UISv_Select/Panel/";

    /// <summary>The sample user at level 30 (stubs/GameServer/replies/arenas.json), past the first-buy
    /// tip the main window shows him, in the arena hub.</summary>
    static HostRun InArenaHub()
    {
        HostRun game = HostRun.LoggedIn("arenas");
        game.ShowWhen("UI Root/FirstBuyWindow/Btn_Close");
        game.Do("click UI Root/FirstBuyWindow/Btn_Close");
        game.ShowWhen("UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Pvp");
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Pvp");
        game.ShowWhen("UI Root/ArenaSelectWindow/");
        return game;
    }

    [Fact]
    public void The_arena_hub_centres_the_honor_arena_and_shows_its_state_and_time_left()
    {
        using (HostRun game = InArenaHub())
        {
            game.Do("click " + Hub + "Container_HonorArena");
            string screen = game.ShowWhen("Container_HonorArena/Container_Info/Lbl_Info");

            Assert.Contains("Container_HonorArena/Container_Info/Lbl_Info: Preliminaries under way", screen);
            Assert.Contains("Container_HonorArena/Container_Info/Lbl_Time: Preliminaries end in 2 d 3 h", screen);
            Assert.Contains("Container_Back/Btn_Back: Arenas", screen);
        }
    }
}
