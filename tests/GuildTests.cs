/*
 * Drives the game client through HostRun with the "guild" reply set: each test clicks UI paths and
 * checks the screen text that Show and ShowWhen return, which holds one "path: text" entry per
 * line. Three helpers each bring the client to a starting screen: GuildBoardOpen to the guild
 * hall's info board, OpenCave to the second mine's grid and TDMines to one mine type's difficulty
 * list. Each test then goes on from that screen with its own clicks. Throughout, a Do that opens a
 * window is followed by ShowWhen on an element inside that window before the next click. Each test
 * owns its HostRun in a using block, so it is disposed when the test ends.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Guild, guild war, finals, mines and tower defence, played from the main window
/// against the replies in stubs/GameServer/replies/guild.json.
/// </summary>
public class GuildTests
{
    /// <summary>
    /// The full click command for the guild button in the main window's horizontal function panel;
    /// only GuildBoardOpen sends it.
    /// </summary>
    const string GuildButton = "click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Guild";

    /// <summary>The guild member (guild.json) with the guild's board opened from the guild hall.</summary>
    static HostRun GuildBoardOpen()
    {
        // The caller owns the returned HostRun and must dispose it; every test here wraps it in
        // using.
        HostRun game = HostRun.LoggedIn("guild");
        game.Do(GuildButton);
        // The guild button leads to the guild stage window, and Btn_Info on it opens the info
        // board that the member and leave tests read.
        game.ShowWhen("UI Root/GuildStageWindow/Btn_Info");
        game.Do("click UI Root/GuildStageWindow/Btn_Info");
        return game;
    }

    [Fact]
    public void The_guild_button_opens_the_home_page_with_members_and_the_ranking()
    {
        using (HostRun game = GuildBoardOpen())
        {
            // Greywolf is a member row on the board, so ShowWhen uses his name as the marker. The
            // level bar 300/1000 and the member count 2/25 are then read from that same screen
            // text.
            string screen = game.ShowWhen("Lbl_Name: Greywolf");

            Assert.Contains("GuildInfor/Lbl_GuildName: Iron Wolves Lv.1", screen);
            Assert.Contains("GuildInfor/Lbl_GuildMemNum: 2/25", screen);
            Assert.Contains("UIPrg_Level/Lbl_Content: 300/1000", screen);
            Assert.Contains("/Lbl_Job: President", screen);

            // Btn_Check opens the ranking. Another guild, Dawn Riders, is listed there with its
            // own member count, 33/35.
            game.Do("click UI Root/GuildInfoWindow/GuildInfor/Btn_Check");
            screen = game.ShowWhen("Lbl_PlayerName: Dawn Riders");
            Assert.Contains("Lbl_GuildMemNum: 33/35", screen);
        }
    }

    [Fact]
    public void Leaving_the_guild_asks_first_and_goes_back_to_the_city()
    {
        using (HostRun game = GuildBoardOpen())
        {
            // Btn_Out is in the notice panel's grid. Clicking it brings up a confirm prompt, and
            // the city comes back only after Btn_Sure.
            game.ShowWhen("GuildNotice/Panel/UIGrid/Btn_Out");
            game.Do("click UI Root/GuildInfoWindow/GuildNotice/Panel/UIGrid/Btn_Out");
            Assert.Contains("SystemPromptWindow/Lbl_Content: Leave the guild?", game.ShowWhen("UI Root/SystemPromptWindow/"));

            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            string screen = game.ShowWhen("UI Root/MainWindow/");
            // Seeing the main window is not enough: the guild info window's paths must also be
            // absent from the same screen text.
            Assert.DoesNotContain("UI Root/GuildInfoWindow/", screen);
        }
    }

    [Fact]
    public void The_guild_hire_list_shows_the_lent_cards()
    {
        using (HostRun game = GuildBoardOpen())
        {
            // Btn_Friend in the same grid opens the hire list. Griffin Knight is one of the lent
            // cards, so his name marks the list as filled.
            game.ShowWhen("GuildNotice/Panel/UIGrid/Btn_Friend");
            game.Do("click UI Root/GuildInfoWindow/GuildNotice/Panel/UIGrid/Btn_Friend");
            string screen = game.ShowWhen("Lbl_Name: Griffin Knight");

            // List rows are named Item, Item1 and so on: the first lent card is Hunter and the
            // second is level 18.
            Assert.Contains("UI Root/GuildMercenaryWindow/UISv_CardList/Panel/Item/Lbl_Name: Hunter", screen);
            Assert.Contains("UI Root/GuildMercenaryWindow/UISv_CardList/Panel/Item1/Lbl_Lv: 18", screen);
        }
    }

    [Fact]
    public void A_guild_member_clicked_shows_his_head()
    {
        using (HostRun game = GuildBoardOpen())
        {
            string members = game.ShowWhen("Lbl_Name: Greywolf");
            // The row path is not fixed, so it is taken from the screen. The line ending in the
            // member's name under Prefab_PlayerGroup is picked; First throws, and the test fails,
            // if no line matches.
            string name = members.Split('\n').First(line => line.EndsWith("/Prefab_PlayerGroup/Lbl_Name: Greywolf"));
            // The row to click is everything before "/Prefab_PlayerGroup/". For example,
            // "A/Row/Prefab_PlayerGroup/Lbl_Name: Greywolf" gives "click A/Row".
            game.Do("click " + name.Substring(0, name.IndexOf("/Prefab_PlayerGroup/")));
            // Clicking the row opens the chat info window, which repeats the member's name, his
            // level 32 and his guild.
            string screen = game.ShowWhen("UI Root/ChatInfoWindow/");

            Assert.Contains("UI Root/ChatInfoWindow/Prefab_PlayerGroup/Lbl_Name: Greywolf", screen);
            Assert.Contains("UI Root/ChatInfoWindow/Prefab_PlayerGroup/Lbl_Lv: 32", screen);
            Assert.Contains("UI Root/ChatInfoWindow/Prefab_PlayerGroup/Lbl_Guild: Iron Wolves", screen);
        }
    }

    /// <summary>The cave of the second mine, chosen from the challenges (also for Guild2Tests and MinesTests).</summary>
    internal static string OpenCave(HostRun game)
    {
        // The challenge list leads to the mine container and then to the enter button of mine 02;
        // each click is followed by ShowWhen on an element of the window it opens.
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
        game.ShowWhen("Panel/Container_Mine");
        game.Do("click UI Root/ChallengeWindow/UISv_Select/Panel/Container_Mine");
        game.ShowWhen("Mine/02/Btn_Enter");
        game.Do("click UI Root/MineSelectWindow/Mine/02/Btn_Enter");
        // The returned screen comes from ShowWhen on slot 01's progress label in Grid1, so callers
        // can assert the grid's counts directly from it.
        return game.ShowWhen("Grid1/01/UIPrg_progress/Lbl_Content");
    }

    [Fact]
    public void A_cave_chosen_from_the_challenges_shows_its_grid_and_a_dig_advances_the_slot()
    {
        using (HostRun game = HostRun.LoggedIn("guild"))
        {
            string screen = OpenCave(game);
            // At the start, slot 01 stands at 1/3, slot 02 in Grid2 at 4/5, and the cave has 5 of
            // 10 digs.
            Assert.Contains("MineWindow/Grid1/01/UIPrg_progress/Lbl_Content: 1/3", screen);
            Assert.Contains("MineWindow/Grid2/02/Lbl_Num: 4/5", screen);
            Assert.Contains("MineWindow/Lbl_Num: Digs 5/10", screen);

            // Digging slot 01 once moves its progress from 1/3 to 2/3, drops the digs from 5/10 to
            // 4/10 and sets the slot's Lbl_up to 2.
            game.Do("click UI Root/MineWindow/Grid1/01");
            screen = game.ShowWhen("Lbl_Content: 2/3");
            Assert.Contains("MineWindow/Lbl_Num: Digs 4/10", screen);
            Assert.Contains("MineWindow/Grid1/01/Lbl_up: 2", screen);
        }
    }

    [Fact]
    public void Buying_digs_asks_the_crystal_price_and_adds_the_digs()
    {
        using (HostRun game = HostRun.LoggedIn("guild"))
        {
            OpenCave(game);
            // Btn_Add next to the dig counter opens the buy window, priced at 20 crystals. Buying
            // asks to confirm, and after Btn_Sure one dig is added: 5/10 becomes 6/10.
            game.Do("click UI Root/MineWindow/Lbl_Num/Btn_Add");
            Assert.Contains("MineBuyWindow/Btn_Buy/Lbl_Num: 20", game.ShowWhen("UI Root/MineBuyWindow/"));
            game.Do("click UI Root/MineBuyWindow/Btn_Buy");
            Assert.Contains("SystemPromptWindow/Lbl_Content: Buy 1 digs for 20 crystals?", game.ShowWhen("UI Root/SystemPromptWindow/"));
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            game.ShowWhen("MineWindow/Lbl_Num: Digs 6/10");
        }
    }

    /// <summary>
    /// Goes from the challenges to the tower defence info, occupies, picks the common mines of type
    /// 01 and returns the screen once the difficulty window's held-mines label is shown. The fight
    /// test calls it a second time after the battle to read the new held count.
    /// </summary>
    static string TDMines(HostRun game)
    {
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Challenge");
        game.ShowWhen("Panel/Container_TD");
        game.Do("click UI Root/ChallengeWindow/UISv_Select/Panel/Container_TD");
        game.ShowWhen("TDInfoWindow/Btn_Occupy");
        game.Do("click UI Root/TDInfoWindow/Btn_Occupy");
        game.ShowWhen("TDSelectWindow/01/Container/Btn_Common");
        game.Do("click UI Root/TDSelectWindow/01/Container/Btn_Common");
        return game.ShowWhen("TDSelectDiffcultWindow/Lbl_Now");
    }

    [Fact]
    public void The_tower_defence_screen_leads_to_the_mines_of_a_type_with_their_output_and_a_sweep_shows_its_rewards()
    {
        using (HostRun game = HostRun.LoggedIn("guild"))
        {
            string screen = TDMines(game);

            Assert.Contains("Spt_Title/Lbl_Title: Normal Magic powder mines", screen);
            Assert.Contains("TDSelectDiffcultWindow/Lbl_Now: Mines held: 0/", screen);
            // Mine 00 yields 100 every 2 h and none is held yet. The "[button]" mark on Btn_Sweep
            // shows it is clickable, which the sweep click below needs.
            Assert.Contains("TDSelectDiffcultWindow/00/Lbl_Num: 100", screen);
            Assert.Contains("TDSelectDiffcultWindow/00/Lbl_Time: 2 h", screen);
            Assert.Contains("TDSelectDiffcultWindow/00/BtnGrid/Btn_Sweep [button]", screen);

            game.Do("click UI Root/TDSelectDiffcultWindow/00/BtnGrid/Btn_Sweep");
            // The sweep's prize (gold, 5000) as the rewards got.
            Assert.Contains("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num: x5000", game.ShowWhen("UI Root/GetRewardWindow/UIGrid/0/Lbl_Num"));
        }
    }

    [Fact]
    public void A_tower_defence_mine_is_fought_from_its_team_screen_with_the_three_garrison_teams_and_won()
    {
        using (HostRun game = HostRun.LoggedIn("guild"))
        {
            TDMines(game);
            game.Do("click UI Root/TDSelectDiffcultWindow/00/BtnGrid/Btn_Start");
            string screen = game.ShowWhen("UI Root/TDTeamWindow/Btn_Fight");
            // Two level-20 cards, then one in each of the others.
            Assert.Contains("TDTeamWindow/Team1/Lbl_Power: 1914", screen);
            // Team1's 1914 is exactly twice Team3's 957: two cards against one.
            Assert.Contains("TDTeamWindow/Team3/Lbl_Power: 957", screen);

            game.Do("click UI Root/TDTeamWindow/Btn_Fight");
            game.ShowWhen("UI Root/TDCombatWindow/");
            // The fight runs in the combat window and ends back at the main window's Btn_GuanQia.
            // The lose window must not appear in that screen.
            screen = game.ShowWhen("UI Root/MainWindow/Btn_GuanQia");
            Assert.DoesNotContain("UI Root/LoseWindow/", screen);
            // The commit's answer holds the mine.
            Assert.Contains("TDSelectDiffcultWindow/Lbl_Now: Mines held: 1/1", TDMines(game));
        }
    }

    [Fact]
    public void A_call_for_help_in_the_chat_opens_the_mine_to_steal_from_and_its_attack_runs_to_the_result()
    {
        // Loads the fights and guildtd reply sets as well as guild, because LoggedIn takes several
        // set names.
        using (HostRun game = HostRun.LoggedIn("guild", "fights", "guildtd"))
        {
            // The row path contains the message's own id, so the test reads and clicks this one
            // fixed row.
            const string row = "UI Root/ChatWindow/Group_0/UISv_Chat/Panel/01700000000/Lbl_Content";
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/Btn_Chat");
            Assert.Contains(row + ": Help me defend my mine: Mine Defence", game.ShowWhen(row));
            // Clicking the call for help opens the steal window for that mine, showing its owner
            // Ironhide and the power of the defence teams.
            game.Do("click " + row);
            string screen = game.ShowWhen("UI Root/TDStealWindow/Btn_Fight");
            Assert.Contains("TDStealWindow/Lbl_Name: Ironhide", screen);
            // Two level-20 cards in the first defence team.
            Assert.Contains("TDStealWindow/Team1/Lbl_Power: 1914", screen);

            game.Do("click UI Root/TDStealWindow/Btn_Fight");
            // Won against the defenders and their reserves at their saved health, with the prize.
            screen = game.ShowWhen("UI Root/ArenaResultWindow/TD_Win/Prefab_Reward(Clone)/Lbl_Num: 4");
            // The right-hand name on the result is the defender, which ties the win to this mine's
            // owner.
            Assert.Contains("ArenaResultWindow/VSInfo/Lbl_NameRight: Ironhide", screen);
        }
    }
}
