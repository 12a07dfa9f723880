/*
 * Plays the secret cave and its friends list from the mine window. Every test starts from
 * MineWindow, which logs in with the guild and mines reply sets plus any extra reply JSON, then
 * waits until the cave shows 4 of 9 slots opened. The tests then click slots and buttons and check
 * labels. Extra replies change the server's answers, for example a higher slot price or the open
 * of a friend's cave slot.
 */
using Xunit;

/// <summary>
/// The secret cave and the friends list of the mines, played from the main window against
/// the replies in stubs/GameServer/replies/guild.json (a level-20 player) and mines.json.
/// </summary>
public class MinesTests
{
    static HostRun MineWindow(params string[] more)
    {
        // Guild and mines always come first and the extras follow in order, so MineWindow(dear)
        // yields guild, mines, dear.
        string[] replies = new string[2 + more.Length];
        replies[0] = "guild";
        replies[1] = "mines";
        more.CopyTo(replies, 2);
        HostRun game = HostRun.LoggedIn(replies);
        GuildTests.OpenCave(game);
        // Waiting on the 4/9 progress gives every test the same known count to start from, and the
        // first test's 5/9 builds on it.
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
            // Slot 5 has no count before it is opened and gets one only after the open below.
            Assert.DoesNotContain("MineMysteriousWindow/Grid/5/Lbl_Num", screen);
            Assert.Contains("MineMysteriousWindow/Btn_Sure/Lbl_Money: 50", screen);

            // The slot is picked first and then confirmed; Btn_Sure acts on the slot picked just
            // before it.
            game.Do("click UI Root/MineMysteriousWindow/Grid/5");
            game.Do("click UI Root/MineMysteriousWindow/Btn_Sure");
            screen = game.ShowWhen("UI Root/GetRewardWindow/");
            // Opening moves the count from 4/9 to 5/9, and the opened slot's amount, 3, matches
            // the reward window's x3.
            Assert.Contains("MineMysteriousWindow/Grid/5/Lbl_Num: 3", screen);
            Assert.Contains("GetRewardWindow/UIGrid/0/Lbl_Num: x3", screen);
            // The mine window hears the new count of opened slots (OnModifySecretMineNum).
            Assert.Contains("MineWindow/Mysterious/UIPrg_progress/Lbl_Content: 5/9", screen);
        }
    }

    [Fact]
    public void A_reached_stage_box_of_the_secret_cave_opens_with_its_prizes()
    {
        using (HostRun game = MineWindow())
        {
            game.Do("click UI Root/MineWindow/Mysterious");
            game.ShowWhen("MineMysteriousWindow/Grid/4/Lbl_Name");
            // Clicking this point on the stage reward bar, with no other step, opens a reward
            // window with two prizes, x30 and x1.
            game.Do("click UI Root/MineMysteriousWindow/UIPrg_RewardOther/Spt_Point1");
            string screen = game.ShowWhen("UI Root/GetRewardWindow/");
            Assert.Contains("GetRewardWindow/UIGrid/0/Lbl_Num: x30", screen);
            Assert.Contains("GetRewardWindow/UIGrid/1/Lbl_Num: x1", screen);
        }
    }

    [Fact]
    public void Opening_an_own_secret_slot_that_costs_more_crystals_than_owned_offers_the_recharge()
    {
        // Both replies in this set give a price of 150, so the button shows 150 instead of the 50
        // that the default set shows.
        const string dear = "{\"replies\": {\"32/24\": [{\"id\": \"32/24\", \"body\": {\"result\": 0, \"slots\": [{\"slotId\": 0, \"isOpen\": false}], \"boxes\": [], \"price\": 150, \"canExploreTimes\": 3}}, {\"id\": \"32/29\", \"body\": {\"price\": 150}}]}}";
        using (HostRun game = MineWindow(dear))
        {
            game.Do("click UI Root/MineWindow/Mysterious");
            // Waiting for the 150 label makes sure the dearer reply is in use before the click.
            game.ShowWhen("MineMysteriousWindow/Btn_Sure/Lbl_Money: 150");
            game.Do("click UI Root/MineMysteriousWindow/Btn_Sure");
            string screen = game.ShowWhen("UI Root/SystemPromptWindow/");
            Assert.Contains("Not enough crystals. Recharge now?", screen);
            // With no reward window on screen, the slot was not opened.
            Assert.DoesNotContain("UI Root/GetRewardWindow/", screen);
        }
    }

    [Fact]
    public void The_friends_list_shows_the_friends_and_enters_an_open_friend_cave_to_open_a_slot_there()
    {
        // Gives the friend-slot open a reply with an 800 prize and a follow-up reply with num 2,
        // which takes the count for today from 3 down to 2.
        const string friendOpen = "{\"replies\": {\"32/26\": [{\"id\": \"32/26\", \"body\": {\"result\": 0, \"prizes\": [{\"prizeType\": 1, \"prizeID\": 0, \"amount\": 800}], \"slot\": {\"slotId\": 5, \"isOpen\": true, \"uniformId\": 1, \"count\": 800, \"playerName\": \"Newcomer\"}}}, {\"id\": \"32/28\", \"body\": {\"num\": 2}}]}}";
        using (HostRun game = MineWindow(friendOpen))
        {
            game.Do("click UI Root/MineWindow/Btn_Help");
            // Waiting for the second friend's name makes sure the list is filled before its rows
            // are checked.
            string screen = game.ShowWhen("Prefab_PlayerGroup/Lbl_Name: Bram");
            Assert.Contains("Group_Player(Clone)/Prefab_PlayerGroup/Lbl_Name: Mira", screen);
            Assert.Contains("Group_Player(Clone)/Prefab_PlayerGroup/Lbl_Lv: 22", screen);
            Assert.Contains("Group_Player(Clone)/Lbl_Num: Ironhide Clan", screen);
            Assert.Contains("MineFriendsWindow/Spt_Bg/Spt_LeftBg/Lbl_NewName: Friends' secret caves you can still explore today: 3", screen);
            // Only Mira's cave is open (caveState 1); Bram's entry is disabled.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "Btn_Enter \\[button\\]"));

            // The path names no row index, and only one entry has an enabled Btn_Enter, as
            // asserted above.
            game.Do("click UI Root/MineFriendsWindow/UISv_RankList/Panel/UIGuildGrid/Group_Player(Clone)/Btn_Enter");
            screen = game.ShowWhen("MineMysteriousWindow/Grid/4/Lbl_Name");
            Assert.Contains("MineMysteriousWindow/Spt_Bg/Spt_LeftBg/Lbl_Tip1: Friends' secret caves you can still explore today: 3", screen);
            Assert.DoesNotContain("UI Root/MineFriendsWindow/", screen);
            // Inside a friend's cave the player's own Btn_Sure is gone; Btn_Friend, clicked below,
            // opens the slot instead.
            Assert.DoesNotContain("MineMysteriousWindow/Btn_Sure", screen);

            game.Do("click UI Root/MineMysteriousWindow/Grid/6");
            game.Do("click UI Root/MineMysteriousWindow/Btn_Friend");
            // The wait keys on the lowered count, so the checks run only after the open has been
            // answered.
            screen = game.ShowWhen("today: 2");
            Assert.Contains("MineMysteriousWindow/Grid/6/Lbl_Num: 800", screen);
            Assert.Contains("MineMysteriousWindow/Spt_Bg/Spt_LeftBg/Lbl_Tip1: Friends' secret caves you can still explore today: 2", screen);
        }
    }
}
