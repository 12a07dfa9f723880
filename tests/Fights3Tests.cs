using Xunit;

/// <summary>
/// The rest of the PvE fights: the guild dungeon, from the guild hall, against the replies
/// in guild.json, fights.json and fights3.json.
/// </summary>
public class Fights3Tests
{
    [Fact]
    public void The_guild_dungeon_lists_its_levels_with_the_health_left_and_a_won_level_goes_back_to_the_guild_hall()
    {
        using (HostRun game = HostRun.LoggedIn("guild", "fights", "fights3"))
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild");
            game.ShowWhen("UI Root/GuildStageWindow/Btn_Dungeon");
            game.Do("click UI Root/GuildStageWindow/Btn_Dungeon");
            Assert.Contains("UI Root/GuildDungeonWindow/UIGrid/0/Lbl_Name: Wolf Den", game.ShowWhen("GuildDungeonWindow/UIGrid/0/Lbl_Name"));

            game.Do("click UI Root/GuildDungeonWindow/UIGrid/0");
            string screen = game.ShowWhen("GuildLevelWindow/UIGrid/0/Lbl_Hp");
            Assert.Contains("UI Root/GuildLevelWindow/UIGrid/0/Lbl_Name: Den Entrance", screen);
            Assert.Contains("UI Root/GuildLevelWindow/UIGrid/0/Lbl_Hp: 150/400", screen);

            game.Do("click UI Root/GuildLevelWindow/UIGrid/0");
            game.ShowWhen("UI Root/CombatWindow/Lbl_Damage");
            // Won (a loss shows LoseWindow over the fight), it goes back to the guild hall.
            game.ShowWhenGone("UI Root/CombatWindow/");
            string hall = game.ShowWhen("UI Root/GuildStageWindow/Btn_Dungeon");
            Assert.DoesNotContain("UI Root/LoseWindow/", hall);
            Assert.DoesNotContain("UI Root/MainWindow/", hall);
        }
    }
}
