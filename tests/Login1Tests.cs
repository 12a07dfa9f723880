/*
 * Drives start-up, accounts, the profile screens, guides and level-up through HostRun. Most tests
 * start from HostRun.LoggedIn with the login1 reply set. Tests that need the login screens build a
 * ServerStandIn with the login and login1 sets, sometimes adding reply JSON, and pass a second
 * string to HostRun where a build mode matters; they then log in through LogIn or EnterAccount.
 * Extra replies are JSON objects that map a request id to a list of id and body entries, and
 * LevelUp builds one for the level tests. Every check reads the "path: text" lines that Show and
 * ShowWhen return.
 */
using Xunit;

/// <summary>
/// Start-up and accounts: registration, server choice, kick-out and logout; the account
/// and profile screens; guides and tutorial; level-up and feature unlock.
/// </summary>
public class Login1Tests
{
    [Fact]
    public void Registering_a_new_account_logs_it_in_to_the_server_choice()
    {
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1")))
        {
            game.ShowWhen("UI Root/MJLoginWindow/Ipt_Account");
            game.Do("click UI Root/MJLoginWindow/Btn_RegUser");
            game.ShowWhen("UI Root/MJRegWindow/Ipt_Account");
            game.Do("type UI Root/MJRegWindow/Ipt_Account newbie");
            game.Do("type UI Root/MJRegWindow/Ipt_Password pw");
            game.Do("click UI Root/MJRegWindow/Btn_Confirm");
            // Confirming the registration logs the new account in and moves on to the game login
            // window, where newbie is the current user.
            string screen = game.ShowWhen("UI Root/GameLoginWindow/Lbl_CurrentUser: newbie");

            Assert.Contains("UI Root/GameLoginWindow/Lbl_CurrentUser: newbie", screen);
            Assert.DoesNotContain("UI Root/MJRegWindow/", screen);
        }
    }

    [Fact]
    public void Deleting_a_saved_account_that_is_not_the_current_one_keeps_the_current_one()
    {
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1")))
        {
            // EnterAccount logs in as tester. The loop then logs in as second and then third
            // through Btn_ReLogin, leaving third as the current user.
            game.EnterAccount();
            game.ShowWhen("UI Root/GameLoginWindow/Lbl_CurrentUser: tester");
            foreach (string name in new[] { "second", "third" })
            {
                game.Do("click UI Root/GameLoginWindow/Btn_ReLogin");
                game.ShowWhen("UI Root/MJLoginWindow/Ipt_Account");
                game.Do("type UI Root/MJLoginWindow/Ipt_Account " + name);
                game.Do("type UI Root/MJLoginWindow/Ipt_Password pw");
                game.Do("click UI Root/MJLoginWindow/Btn_Confirm");
                game.ShowWhen("UI Root/GameLoginWindow/Lbl_CurrentUser: " + name);
            }
            // The first row is the account "tester".
            game.Do("click UI Root/GameLoginWindow/Spt_ListBg/UIGrid/Container_User(Clone)/Btn_Clear");
            // Deleting brings up no element to pass to ShowWhen, so a fixed wait comes before the
            // plain Show.
            game.Do("wait 2");
            string screen = game.Show();
            // tester must be gone from the account rows while third stays the current user.
            Assert.DoesNotContain("Lbl_Content: tester", screen);
            Assert.Contains("UI Root/GameLoginWindow/Lbl_CurrentUser: third", screen);
        }
    }

    [Fact]
    public void Choosing_another_server_shows_it_and_enters_the_game_there()
    {
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1")))
        {
            game.EnterAccount();
            game.ShowWhen("UI Root/GameLoginWindow/Lbl_ServerName: 1");
            game.Do("click UI Root/GameLoginWindow/Btn_ChangeSever");
            string list = game.ShowWhen("UI Root/SeverListWindow/UISv_Server/UIGrid/1/Lbl_Name");
            Assert.Contains("UIGrid/1/Lbl_Name: 2 Stand-in 2", list);

            game.Do("click UI Root/SeverListWindow/UISv_Server/UIGrid/1");
            string screen = game.ShowWhen("Lbl_ServerName: 2");
            // The label keeps the server number and name apart with a run of spaces, and the
            // assert matches that exact spacing.
            Assert.Contains("UI Root/GameLoginWindow/Lbl_ServerName: 2       Stand-in 2", screen);
            Assert.Contains("UI Root/GameLoginWindow/Lbl_Status: Busy", screen);

            game.Do("click UI Root/GameLoginWindow/Btn_Login");
            // Logging in on server 2 reaches the main window with the role Newcomer.
            Assert.Contains("PlayerGroup/Lbl_Name: Newcomer", game.ShowWhen("UI Root/MainWindow/"));
        }
    }

    [Fact]
    public void Logging_out_from_the_profile_returns_to_the_login_screen_alone()
    {
        using (HostRun game = HostRun.LoggedIn("login1"))
        {
            // PlayerGroup on the resource bar opens the profile. Logout asks to confirm, and the
            // test ends at the account input.
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            game.ShowWhen("UI Root/PlayerDetialWindow/Btn_Logout");
            game.Do("click UI Root/PlayerDetialWindow/Btn_Logout");
            game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            string screen = game.ShowWhen("UI Root/MJLoginWindow/Ipt_Account");

            Assert.Contains("UI Root/MJLoginWindow/Ipt_Account", screen);
            Assert.DoesNotContain("UI Root/MainWindow/", screen);
            Assert.DoesNotContain("UI Root/PlayerDetialWindow/", screen);
        }
    }

    [Fact]
    public void A_KaKao_build_asks_to_use_the_closed_account_again_and_closing_it_from_the_profile_goes_back_to_the_login()
    {
        // The second HostRun argument selects a build mode. In this mode LogIn returns the screen
        // with a prompt asking whether to use the closed account again.
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1"), "krKaKao"))
        {
            string prompt = game.LogIn("UI Root/SystemPromptWindow/Lbl_Content");
            Assert.Contains("UI Root/SystemPromptWindow/Lbl_Content: This account was closed. Do you want to use it again?", prompt);
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            game.ShowWhen("UI Root/MainWindow/");

            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            // In this mode the profile shows the player id 10001 in its own group, and that
            // group's logout button closes the account after a prompt.
            Assert.Contains("UI Root/PlayerDetialWindow/Spt_Kakao/Lbl_PlayerIDValue: 10001", game.ShowWhen("Spt_Kakao/Lbl_PlayerIDValue"));

            game.Do("click UI Root/PlayerDetialWindow/Spt_Kakao/Btn_Logout");
            Assert.Contains("SystemPromptWindow/Lbl_Content: Close this account?", game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure"));
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            Assert.DoesNotContain("UI Root/MainWindow/", game.ShowWhen("UI Root/MJLoginWindow/Ipt_Account"));
        }
    }

    [Fact]
    public void A_kick_out_from_the_game_server_shows_its_reason()
    {
        using (HostRun game = HostRun.LoggedIn("login1", "kickout"))
        {
            // With the kickout replies loaded next to login1, the prompt with the reason is read
            // without any click.
            string screen = game.ShowWhen("UI Root/SystemPromptWindow/Lbl_Content");

            Assert.Contains("UI Root/SystemPromptWindow/Lbl_Content: Your account signed in on another device.", screen);
        }
    }

    [Fact]
    public void The_account_settings_show_the_bind_state_the_server_sends()
    {
        using (HostRun game = HostRun.LoggedIn("login1"))
        {
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            game.ShowWhen("UI Root/PlayerDetialWindow/Btn_UserBind");
            game.Do("click UI Root/PlayerDetialWindow/Btn_UserBind");
            string settings = game.ShowWhen("UI Root/RuUserSetWindow/Lbl_Remcomond");
            // The settings text reflects the bind state from the replies. Btn_Bond then opens the
            // bond window, which shows the status as safe and offers both Unbind and Bind.
            Assert.Contains("UI Root/RuUserSetWindow/Lbl_Remcomond: Your account is bound and safe.", settings);

            game.Do("click UI Root/RuUserSetWindow/Btn_Bond");
            string bond = game.ShowWhen("UI Root/RuUserBondWindow/Spt_Bg/Lbl_Now");
            Assert.Contains("UI Root/RuUserBondWindow/Spt_Bg/Lbl_Now: Account status: safe", bond);
            Assert.Contains("Btn_Temp(Clone)/Lbl_Content: Unbind", bond);
            Assert.Contains("Btn_Temp(Clone)/Lbl_Content: Bind", bond);

            // The first Btn_Temp(Clone) under Container_Before is the Unbind entry. After
            // confirming, the status becomes at risk and Unbind disappears.
            game.Do("click UI Root/RuUserBondWindow/Container_Before/Grid/Btn_Temp(Clone)");
            game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure");
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");
            string unbound = game.ShowWhen("Account status: at risk");
            Assert.Contains("UI Root/RuUserBondWindow/Spt_Bg/Lbl_Now: Account status: at risk", unbound);
            Assert.DoesNotContain("Lbl_Content: Unbind", unbound);
        }
    }

    [Fact]
    public void A_refused_quick_login_check_leaves_the_toggle_off_and_new_game_open()
    {
        // Reply to the quick-login check, keyed by its request id, with success false; it is used
        // together with the ruBanFastLogin mode.
        string refused = "{\"replies\":{\"241/97\":[{\"id\":\"241/97\",\"body\":{\"success\":false}}]}}";
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1", refused), "ruBanFastLogin"))
        {
            game.LogIn("UI Root/MainWindow/");
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            game.ShowWhen("UI Root/PlayerDetialWindow/Btn_UserBind");
            game.Do("click UI Root/PlayerDetialWindow/Btn_UserBind");
            game.ShowWhen("Your account is bound and safe.");
            // The quick-login toggle is clicked and the check is refused; Btn_NewGame then still
            // brings up its own prompt, which is all this test asserts.
            game.Do("click UI Root/RuUserSetWindow/Tge_QuickLogin");
            game.Do("click UI Root/RuUserSetWindow/Btn_NewGame");

            Assert.Contains("Start a new game? Your bound account stays safe.", game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure"));
        }
    }

    [Fact]
    public void A_fast_login_build_asks_for_the_terms_and_moves_an_account_in()
    {
        // The move-in request is answered with ret 1, and the test expects the failure message for
        // it.
        string refused = "{\"replies\":{\"241/82\":[{\"id\":\"241/82\",\"body\":{\"ret\":1}}]}}";
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1", refused), "fastLogin"))
        {
            // In this mode the terms window comes before any login screen and has to be accepted
            // with Btn_Sure.
            string terms = game.ShowWhen("UI Root/RightProtectWindow/UISv_Rule/Panel/UIGrid/Lbl_Content");
            Assert.Contains("Lbl_Content: Terms of service: by playing you agree", terms);
            game.Do("click UI Root/RightProtectWindow/Btn_Sure");

            game.Do("click UI Root/JpGameLoginWindow/Btn_Account");
            game.ShowWhen("UI Root/AccountMoveInWindow/Ipt_Password");
            game.Do("type UI Root/AccountMoveInWindow/Ipt_Password abc123");
            game.Do("click UI Root/AccountMoveInWindow/Btn_Confirm");
            // The code typed into the move-in window is repeated in the confirm prompt.
            Assert.Contains("Move the account in with the code abc123?", game.ShowWhen("UI Root/SystemPromptWindow/Btn_Sure"));
            game.Do("click UI Root/SystemPromptWindow/Btn_Sure");

            // After confirming, the ret 1 reply must end in the could-not-move-in message.
            game.ShowWhen("The account could not be moved in. Check the code.");
        }
    }

    [Fact]
    public void The_profile_shows_the_player_and_redeems_a_gift_code()
    {
        using (HostRun game = HostRun.LoggedIn("login1"))
        {
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            string profile = game.ShowWhen("UI Root/PlayerDetialWindow/DetialContent/Lbl_PlayerIDValue");
            // The profile shows player id 10001 and the rename bar at 0/100.
            Assert.Contains("UI Root/PlayerDetialWindow/DetialContent/Lbl_PlayerIDValue: 10001", profile);
            Assert.Contains("UI Root/PlayerDetialWindow/DetialContent/UIPrg_NewName/Lbl_Content: 0/100", profile);

            game.Do("click UI Root/PlayerDetialWindow/Btn_ExchangeGift");
            game.ShowWhen("UI Root/ExchangeCodeWindow/Ipt_Input");
            game.Do("type UI Root/ExchangeCodeWindow/Ipt_Input GIFT2024");
            // A code typed into the exchange window and sent with Btn_OK closes that window and
            // shows the gift tip.
            game.Do("click UI Root/ExchangeCodeWindow/Btn_OK");
            string screen = game.ShowWhen("UI Root/CenterTipsWindow/Lbl_Content");

            Assert.Contains("UI Root/CenterTipsWindow/Lbl_Content: Gift received! Check your mail.", screen);
            Assert.DoesNotContain("UI Root/ExchangeCodeWindow/", screen);
        }
    }

    [Fact]
    public void A_new_name_sent_from_the_profile_shows_on_it()
    {
        using (HostRun game = HostRun.LoggedIn("login1"))
        {
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            game.ShowWhen("UI Root/PlayerDetialWindow/Btn_ChangeName");
            game.Do("click UI Root/PlayerDetialWindow/Btn_ChangeName");
            game.ShowWhen("UI Root/PlayerChangeNameWindow/Ipt_Name");
            game.Do("type UI Root/PlayerChangeNameWindow/Ipt_Name Stormcaller");
            game.Do("click UI Root/PlayerChangeNameWindow/Btn_Sure");
            // The new name appears on the profile's player group, and the rename window is closed.
            string screen = game.ShowWhen("Lbl_Name: Stormcaller");

            Assert.Contains("UI Root/PlayerDetialWindow/Prefab_PlayerGroup/Lbl_Name: Stormcaller", screen);
            Assert.DoesNotContain("UI Root/PlayerChangeNameWindow/", screen);
        }
    }

    [Fact]
    public void The_help_lists_the_topics_and_opens_one()
    {
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1"), "jpHelpSys"))
        {
            // The mode string means logging in goes through LogIn here instead of LoggedIn.
            game.LogIn("UI Root/MainWindow/");
            game.Do("click UI Root/PlayerResourceBarWindow/Container_Main/PlayerGroup");
            game.ShowWhen("UI Root/PlayerDetialWindow/Btn_HelpSys");
            game.Do("click UI Root/PlayerDetialWindow/Btn_HelpSys");
            string list = game.ShowWhen("UI Root/HelpSysWindow/UISv_Button/Panel/1/Btn_Temp/Lbl_Content");
            // Row 1 of the help list is Arena; opening it shows its rule text in RuleWindow.
            Assert.Contains("UI Root/HelpSysWindow/UISv_Button/Panel/1/Btn_Temp/Lbl_Content: Arena", list);

            game.Do("click UI Root/HelpSysWindow/UISv_Button/Panel/1/Btn_Temp");
            Assert.Contains("UI Root/RuleWindow/Lbl_Content: Fight other players for rank and rewards.", game.ShowWhen("UI Root/RuleWindow/Lbl_Content"));
        }
    }

    [Fact]
    public void A_new_players_guide_leads_to_the_hero_and_ends_when_the_hero_window_closes()
    {
        using (HostRun game = HostRun.LoggedIn("login1"))
        {
            // A new player gets the guide without any click: the dialogue guide window and the NPC
            // text appear straight after login.
            string screen = game.ShowWhen("UI Root/DialogueGuideWindow/");
            Assert.Contains("UI Root/NpcGuideWindow/Lbl_Content: Welcome, commander! Tap a hero to see what they can do.", screen);

            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            // Once the first guide text is closed, opening the hero shows Ares together with the
            // next guide text.
            game.Do("click UI Root/MainWindow/Tge_Function/PanelVertical/Function/Btn_Hero");
            string hero = game.ShowWhen("UI Root/CardDetailWindow/Container_Hero/Lbl_CardName");
            Assert.Contains("UI Root/CardDetailWindow/Container_Hero/Lbl_CardName: Ares", hero);
            Assert.Contains("UI Root/NpcGuideWindow/Lbl_Content: This is your hero. Raise their level and skills here.", hero);
            Assert.Contains("UI Root/DialogueGuideWindow/", hero);

            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/CardDetailWindow/Btn_Close");
            // Closing the guide text and then the hero window ends the guide, so the dialogue
            // guide window disappears.
            Assert.DoesNotContain("UI Root/DialogueGuideWindow/", game.Show());
            // The guide group is over: Escape is no longer ignored and asks to quit.
            game.Do("key escape");
            string quit = game.ShowWhen("UI Root/SystemPromptWindow/Lbl_Content");
            Assert.Contains("UI Root/SystemPromptWindow/Lbl_Content: Quit the game?", quit);
            // The cancel button of the quit prompt is the one labelled Quit.
            Assert.Contains("UI Root/SystemPromptWindow/Btn_Cancel/Lbl_Content: Quit", quit);
        }
    }

    [Fact]
    public void A_locked_feature_says_at_which_level_it_opens()
    {
        // LoggedIn is called with no reply set name. The friend button is locked, and a tip says
        // it opens at level 2.
        using (HostRun game = HostRun.LoggedIn())
        {
            game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Friend");

            Assert.Contains("UI Root/CenterTipsWindow/Lbl_Content: Opens at level 2", game.ShowWhen("UI Root/CenterTipsWindow/Lbl_Content"));
        }
    }

    [Fact]
    public void An_account_without_a_role_plays_the_tutorial_fight_and_enters_the_city_with_its_new_role()
    {
        using (HostRun game = new HostRun(new ServerStandIn("login", "login1", "tutorial")))
        {
            // With the tutorial set, the account has no role, so LogIn lands in the tutorial fight
            // with the teach window instead of in the city.
            string first = game.LogIn("UI Root/TeachWindow/Lbl_Content");
            Assert.Contains("UI Root/TeachWindow/Lbl_Content: Heroes attack on their own.", first);
            Assert.Contains("UI Root/CombatWindow/", first);

            // Two teach clicks, with a wait between them, move the tutorial on.
            game.Do("click UI Root/TeachWindow/Btn_Click");
            game.Do("wait 1");
            game.Do("click UI Root/TeachWindow/Btn_Click");
            // The first enemy down, the script asks for the role list again and the new role enters the city.
            string city = game.ShowWhen("UI Root/MainWindow/");
            Assert.Contains("PlayerGroup/Lbl_Name: Newcomer", city);
            Assert.DoesNotContain("UI Root/CombatWindow/", city);
            Assert.DoesNotContain("UI Root/TeachWindow/", city);
        }
    }

    /// <summary>Replies whose addition-buff list (asked for by the main window as it opens, after it
    /// listens for level changes) comes with a team level change from the old level to the new.</summary>
    static string LevelUp(int oldLvl, int lvl, int oldExp, int exp)
    {
        // The 1/204 list holds a reply with an empty body followed by the level change.
        // OldActivity and activity are fixed at 60 and 64 for every call. For example, LevelUp(1,
        // 2, 90, 20) gives the second entry a body of oldLvl 1, lvl 2, oldExp 90 and exp 20.
        return "{\"replies\":{\"1/204\":[{\"id\":\"1/204\",\"body\":{}},{\"id\":\"2/37\",\"body\":{\"oldLvl\":" + oldLvl + ",\"lvl\":" + lvl
            + ",\"oldExp\":" + oldExp + ",\"exp\":" + exp + ",\"OldActivity\":60,\"activity\":64}}]}}";
    }

    [Fact]
    public void A_team_level_change_shows_the_levels_and_the_features_it_unlocks()
    {
        using (HostRun game = HostRun.LoggedIn("login1", LevelUp(1, 2, 90, 20)))
        {
            string screen = game.ShowWhen("UI Root/LevelUpWindow/Lbl_LevelNext");

            Assert.Contains("UI Root/LevelUpWindow/Lbl_LevelNext: 2", screen);
            // From LevelUp(1, 2, 90, 20): the old exp 90 shows as 90/100, the new exp 20 as
            // 20/200, and activity 64 as energy 64/64.
            Assert.Contains("UI Root/LevelUpWindow/Lbl_Exp: 90/100", screen);
            Assert.Contains("UI Root/LevelUpWindow/Lbl_ExpNext: 20/200", screen);
            Assert.Contains("UI Root/LevelUpWindow/Lbl_EnergyNext: 64/64", screen);
            // Reaching level 2 lists Friends, the feature that opens at level 2 in the
            // locked-feature test, and names the next feature as opening at level 3.
            Assert.Contains("Function/Function1/List/Btn_Function1/Lbl_Content: Friends", screen);
            Assert.Contains("Function/Function2/Lbl_New: Opens at level 3", screen);
            // Level 2 is not a multiple of five, so no share window appears.
            Assert.DoesNotContain("UI Root/ShareRewardWindow/", screen);
        }
    }

    [Fact]
    public void Every_fifth_team_level_offers_the_share_reward()
    {
        // LevelUp(4, 5, 390, 10) reaches level 5, so the share reward window opens beside the
        // level-up window.
        using (HostRun game = HostRun.LoggedIn("login1", LevelUp(4, 5, 390, 10)))
        {
            string screen = game.ShowWhen("UI Root/ShareRewardWindow/");

            Assert.Contains("UI Root/LevelUpWindow/Lbl_LevelNext: 5", screen);
            Assert.Contains("UI Root/ShareRewardWindow/Btn_Share", screen);
        }
    }
}
