/*
 * Follows the card detail screens through rune quality-up, awakening with its leader skill,
 * passive skill upgrade and the red upgrade. Each test starts from HeroWindow's logged-in run with
 * the cards and cards2 reply sets and the card window open. It closes the NpcGuideWindow before
 * clicking into the detail, then checks labels before and after a step.
 */
using Xunit;

/// <summary>
/// The rest of the card screens: rune quality-up, awakening, skills and the red upgrade on the
/// card detail; cheer slots, hire and fight on the team; the hallow node reset, skills and sources,
/// followed from the start with the replies of stubs/GameServer/replies/cards.json and cards2.json.
/// </summary>
public class Cards2Tests
{
    /// <summary>
    /// The run is returned undisposed; each test owns it through its using block.
    /// </summary>
    static HostRun HeroWindow()
    {
        HostRun game = HostRun.LoggedIn("cards", "cards2");
        game.CardWindow();
        return game;
    }

    [Fact]
    public void With_every_rune_of_its_quality_on_a_card_raises_its_quality_and_shows_the_result()
    {
        using (HostRun game = HeroWindow())
        {
            string screen = game.ShowWhen("Container_Rune/Btn_QualityUp");
            // With all the runes of its quality on, the card offers quality-up instead of a
            // preview.
            Assert.DoesNotContain("Container_Rune/Btn_PreView", screen);

            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/CardDetailWindow/Container_Hero/Container_Rune/Btn_QualityUp");
            screen = game.ShowWhen("UI Root/QualityUpSuccessWindow/");
            // Both the success window and the card name show Ares+1, and the quality-up button is
            // gone once used.
            Assert.Contains("QualityUpSuccessWindow/Lbl_Name: Ares+1", screen);
            Assert.Contains("Container_Hero/Lbl_CardName: Ares+1", screen);
            Assert.DoesNotContain("Container_Rune/Btn_QualityUp", screen);
        }
    }

    [Fact]
    public void An_awakening_turns_the_card_into_its_awakened_form_listing_its_breakthroughs_and_a_leader_skill_step()
    {
        using (HostRun game = HeroWindow())
        {
            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            // Item4 is the card whose awakening is affordable: it costs 5000 gold and the item
            // count reads 5/5.
            game.Do("click UI Root/CardDetailWindow/UISv_CardList/Panel/Item4");
            game.Do("click UI Root/CardDetailWindow/Tabs/Tge_Awake");
            string screen = game.ShowWhen("Container_Awake/Lbl_SpendGold");
            Assert.Contains("Container_Awake/Lbl_SpendGold: 5000", screen);
            Assert.Contains("Container_Awake/Condition/SpendItem/Lbl_Num: 5/5", screen);

            game.Do("click UI Root/CardDetailWindow/Container_AwakeTab/Container_Awake/Btn_WakeUp");
            screen = game.ShowWhen("Spt_WakeUpFinish/Container_Breakthrough");
            Assert.Contains("UIGrid/0_0000000000/Lbl_Desc: Breakthrough 3: won in battle", screen);
            // Breakthrough rows are keyed in their UIGrid paths, and the test reads two of them by
            // key.
            Assert.Contains("UIGrid/1_2147483646/Lbl_Desc: Life +120", screen);

            game.Do("click UI Root/CardDetailWindow/Container_AwakeTab/Spt_WakeUpFinish/Tge_CaptainSkill");
            screen = game.ShowWhen("Container_CaptainSkill/Lbl_CaptainSkillLevel");
            Assert.DoesNotContain("Spt_WakeUpFinish/Container_Breakthrough", screen);
            // At 1/2 the leader skill shows its next step. After one upgrade it reaches 2/2, the
            // next text becomes the current one and the upgrade button goes away.
            Assert.Contains("Container_CaptainSkill/Lbl_CaptainSkillLevel: 1/2", screen);
            Assert.Contains("Container_CaptainSkill/Lbl_NextSkill: Next: Team attack +11%.", screen);

            game.Do("click UI Root/CardDetailWindow/Container_AwakeTab/Spt_WakeUpFinish/Container_CaptainSkill/Btn_UpGrade");
            screen = game.ShowWhen("Container_CaptainSkill/Lbl_CaptainSkillLevel: 2/2");
            Assert.Contains("Container_CaptainSkill/Lbl_CurrentSkill: Now: Team attack +11%.", screen);
            Assert.DoesNotContain("Container_CaptainSkill/Btn_UpGrade", screen);
        }
    }

    [Fact]
    public void A_passive_skill_step_spends_a_skill_point_and_the_next_costs_the_grown_gold()
    {
        using (HostRun game = HeroWindow())
        {
            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/CardDetailWindow/Tabs/Tge_Skill");
            string screen = game.ShowWhen("Container_Skill/Btn_Upgrade/Lbl_Gold");
            // One step costs 500 gold and a skill point; after it the points read 4 instead of 5
            // and the next step asks 1000.
            Assert.Contains("Container_Skill/Btn_Upgrade/Lbl_Gold: 500", screen);
            Assert.Contains("Container_Skill/Lbl_SkillPoint: Skill points: 5", screen);

            game.Do("click UI Root/CardDetailWindow/Container_SkillTab/Container_Skill/Btn_Upgrade");
            screen = game.ShowWhen("Container_Skill/Lbl_SkillLevel: Lv.2");
            Assert.Contains("Container_Skill/Btn_Upgrade/Lbl_Gold: 1000", screen);
            Assert.Contains("Container_Skill/Lbl_SkillPoint: Skill points: 4", screen);
        }
    }

    [Fact]
    public void A_red_card_opens_the_red_upgrade_with_the_step_cost_and_a_step_raises_the_values_to_what_it_offered()
    {
        using (HostRun game = HeroWindow())
        {
            game.Do("click UI Root/NpcGuideWindow/Btn_Close");
            game.Do("click UI Root/CardDetailWindow/UISv_CardList/Panel/Item5");
            string screen = game.ShowWhen("Container_Hero/UpRed/Lbl_Lv");
            Assert.Contains("Container_Hero/UpRed/Lbl_Lv: Red I", screen);
            Assert.Contains("UpRed/Value/Lbl_Value2: Life +400", screen);

            game.Do("click UI Root/CardDetailWindow/Container_Hero/UpRed/Btn_LevelUp");
            // Carriage returns are stripped so that the "\n" endings below match; ending on "\n"
            // keeps "100" from also matching a "1000" line.
            screen = game.ShowWhen("UI Root/UpRedWindow/Reward/Reward1/Btn_LvUp").Replace("\r", "");
            Assert.Contains("UpRedWindow/Lbl_Title: Red I", screen);
            Assert.Contains("UpRedWindow/Reward/Reward1/Lbl_Num: 1000", screen);
            Assert.Contains("UpRedWindow/Reward/Reward2/Lbl_Num: 1", screen);
            Assert.Contains("UISv_CurrentValue/Panel/UIGrid/Value(Clone): 100\n", screen);
            Assert.Contains("UISv_AfterValue/Panel/UIGrid/Value(Clone): 150\n", screen);

            game.Do("click UI Root/UpRedWindow/Reward/Reward1/Btn_LvUp");
            // After the first step the value it offered, 150, becomes the current one.
            screen = game.ShowWhen("UISv_CurrentValue/Panel/UIGrid/Value(Clone): 150");
            Assert.Contains("UISv_AfterValue/Panel/UIGrid/Value(Clone): 600", screen);

            game.Do("click UI Root/UpRedWindow/Reward/Reward1/Btn_LvUp");
            game.ShowWhen("UISv_AfterValue/Panel/UIGrid/Value(Clone): 200");
            game.Do("click UI Root/UpRedWindow/Reward/Reward1/Btn_LvUp");
            screen = game.ShowWhen("UI Root/CardUpRedUpWindow/Lbl_Lv");
            Assert.Contains("CardUpRedUpWindow/Lbl_LvPast: Red I", screen);
            Assert.Contains("CardUpRedUpWindow/Lbl_Lv: Red II", screen);
        }
    }
}
