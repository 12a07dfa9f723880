/*
 * Shows the privileges gained at the player's VIP level as a scrolling list of text lines, with
 * buttons to the VIP gift screen and to the market's hot tab. OnPreOpen records the level and
 * OnOpen rebuilds the list, so each opening reflects the level at that moment. RefreshVipDescInfo
 * compares the level's VIP entry with the entry one level lower and writes a line for each
 * privilege that is new or changed, filling labels through AddVipDescInfo. Labels are cloned from
 * a hidden template, pooled by index, and hidden and reused on later refreshes. Closing the window
 * posts a VIP-up window message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class VIPUpWindow : BaseWindowWrapper<VIPUpWindow>
{
    private UIButton btnToGift;
    private UIButton btnBuyGift;
    private UILabel vipPrivillgeTitleLabel;
    private UIScrollView infoScroll;
    private UIPanel infoPanel;
    private UITable vipInfoTable;
    private GameObject vipInfoGO;
    /// <summary>
    /// Pooled list labels keyed by row index; the keys run from 0 to Count-1 because
    /// RefreshVipDescInfo requests rows in order starting at 0.
    /// </summary>
    private Dictionary<int, UILabel> vipInfoLabelDict = new Dictionary<int, UILabel>();
    private RefVIP viewVip;
    /// <summary>
    /// VIP level whose privileges are listed, taken from the player's info just before the window
    /// opens.
    /// </summary>
    private int showVipLevel;

    public VIPUpWindow()
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        this.btnToGift = this.uiPrefab.GetChildControl<UIButton>("Btn_ToGitf");
        this.btnBuyGift = this.uiPrefab.GetChildControl<UIButton>("Btn_BuyGitf");
        EventDelegate.Add(this.btnToGift.onClick, (() =>
        {
            VipWindow.Open();
            DoClose();
        }));

        EventDelegate.Add(this.btnBuyGift.onClick, this.GoShop);
        this.vipPrivillgeTitleLabel = this.uiPrefab.GetChildControl<UILabel>("UISv_VipInfo/Lbl_Title");
        this.infoScroll = this.uiPrefab.GetChildControl<UIScrollView>("UISv_VipInfo/Panel");
        this.infoPanel = this.uiPrefab.GetChildControl<UIPanel>("UISv_VipInfo/Panel");
        this.vipInfoTable = this.uiPrefab.GetChildControl<UITable>("UISv_VipInfo/Panel/UIGrid");
        // Row template. It is kept inactive so that only its clones in the table are visible, and
        // AddVipDescInfo activates each clone explicitly.
        this.vipInfoGO = this.uiPrefab.GetChildControl<Transform>("UISv_VipInfo/Panel/Lbl_Introduce1").gameObject;
        this.vipInfoGO.SetActive(false);
        this.subUIPanels.Add(this.infoPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Captured before OnOpen so that RefreshVipDescInfo describes the player's current level.
        this.showVipLevel = PlayerInforMgr.Instance.GetVipInfo().VIPLevel;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        this.RefreshVipDescInfo();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Posts WinMsg_VIPUp with a single 0 argument whenever the window closes, whichever way it
        // was closed.
        WinMsg.SendMsg(WinMsgType.WinMsg_VIPUp, new object[] {0});
    }

    private void GoShop()
    {
        // If the market is already open, its tab is switched to hot and this window closes.
        // Otherwise the market opens on that tab and this window stays open.
        if(ShopMarketWindow.instance.hasOpen)
        {
            ShopMarketWindow.instance.TogViewType = MarketTab.HOT;
            this.DoClose();
        }
        else
        {
            DefaultOpen.OpenMarketShopWindow(MarketTab.HOT);
        }
    }

    private void RefreshVipDescInfo()
    {
        // When the level has no VIP entry, nothing is shown or reset, so labels from an earlier
        // refresh remain as they were.
        this.viewVip = RefVIP.GetRefVIPInfo(this.showVipLevel);
        if(this.viewVip == null)
            return;

        this.vipPrivillgeTitleLabel.text = string.Format(GameMessage.GetLang("VipPrivilege"), showVipLevel);
        // The entry one level lower is the baseline. It is null at level 0 or when level-1 has no
        // entry; then every check of the form oldVip == null passes and all such privileges are
        // listed. For example, at level 3 a line appears only for values that differ from level 2.
        RefVIP oldVip = this.viewVip.VIPLevel > 0 ? RefVIP.GetRefVIPInfo(this.viewVip.VIPLevel - 1) : null;

        // Every pooled label is hidden first. Only rows written again below become visible, so
        // leftover rows from a longer earlier list stay hidden.
        foreach(var item in this.vipInfoLabelDict)
            NGUITools.SetActive(item.Value.gameObject, false);

        // Next row index. It goes up by one for each added line, so rows fill labels 0, 1, 2 and
        // so on in order.
        int num = 0;
        // Counted rows follow this rule: a line is added when there is no baseline or the value
        // differs. For example, if Amount is 100 at level 2 and 300 at level 3, the level-3 list
        // shows the 300 amount line.
        if(oldVip == null || oldVip.Amount != this.viewVip.Amount)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("VipRechargeAmount", this.viewVip.Amount, PluralUnit.DollarNum), new object[0]));

        if(oldVip == null || oldVip.DailyFrequencyBuyEnergy != this.viewVip.DailyFrequencyBuyEnergy)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyFrequencyBuyEnergy", this.viewVip.DailyFrequencyBuyEnergy, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.DailyFrequencyBuyMoney != this.viewVip.DailyFrequencyBuyMoney)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyFrequencyBuyMoney", this.viewVip.DailyFrequencyBuyMoney, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.DailyReceiveActivityLimit != this.viewVip.DailyReceiveActivityLimit)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("DailyReceiveActivityLimit"), this.viewVip.DailyReceiveActivityLimit));

        if(oldVip == null || oldVip.EndlessRefreshCount != this.viewVip.EndlessRefreshCount)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("EndlessRefreshCount", this.viewVip.EndlessRefreshCount, PluralUnit.TimesPerWeek), new object[0]));

        // Boolean privileges like this one add a line only when they become true; a change from
        // true to false adds nothing here.
        if(oldVip == null || oldVip.ImmediateEndlessCleanSweep != this.viewVip.ImmediateEndlessCleanSweep)
        {
            if(this.viewVip.ImmediateEndlessCleanSweep)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("ImmediateEndlessCleanSweep"), new object[0]));
        }

        if(oldVip == null || oldVip.DailyTrialLevelRepeatLimit != this.viewVip.DailyTrialLevelRepeatLimit)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyTrialLevelRepeatLimit", this.viewVip.DailyTrialLevelRepeatLimit, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.DailySecretStoreMaxRefresh != this.viewVip.DailySecretStoreMaxRefresh)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailySecretStoreMaxRefresh", this.viewVip.DailySecretStoreMaxRefresh, PluralUnit.TimesPerWeek), new object[0]));

        if(oldVip == null || oldVip.DailyGoldStoreMaxRefresh != this.viewVip.DailyGoldStoreMaxRefresh)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyGoldStoreMaxRefresh", this.viewVip.DailyGoldStoreMaxRefresh, PluralUnit.TimesPerWeek), new object[0]));

        if(oldVip == null || oldVip.DailyEliteLevelResetRepeatLimit != this.viewVip.DailyEliteLevelResetRepeatLimit)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyEliteLevelResetRepeatLimit", this.viewVip.DailyEliteLevelResetRepeatLimit, PluralUnit.TimesPerWeek), new object[0]));

        if(oldVip == null || oldVip.FateDrawCardNumAdd != this.viewVip.FateDrawCardNumAdd)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyFateDrawMaxTime", this.viewVip.FateDrawCardNumAdd, PluralUnit.CiShu), new object[0]));

        // The gift line is added at every level. Levels above 0 insert their own level, and level
        // 0 uses the PrivateGiftVip1 text instead.
        if(this.viewVip.VIPLevel > 0)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("PrivateGiftID"), this.viewVip.VIPLevel));
        else
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("PrivateGiftVip1"), this.viewVip.VIPLevel));

        // This line is shown only when the version flag allows it. Even then it appears only
        // without a baseline entry or exactly at the configured auto-battle level, unlike other
        // rows, which compare against the lower level.
        if(PluginSingleton<VersionMgr>.Instance.vipopenautobattle)
        {
            if(oldVip == null || this.viewVip.VIPLevel == GeneralDefine.Instance.VipOpenAutoBattleLevel)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("PrivilegeCanUseAotoFire"), new object[0]));
            
        }

        if(oldVip == null || oldVip.PrivilegePhysicalDan != this.viewVip.PrivilegePhysicalDan)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("PrivilegePhysicalDan", this.viewVip.PrivilegePhysicalDan, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.PrivilegeSliverChests != this.viewVip.PrivilegeSliverChests)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("PrivilegeSliverChests", this.viewVip.PrivilegeSliverChests, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.PrivilegeGoldChests != this.viewVip.PrivilegeGoldChests)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("PrivilegeGoldChests", this.viewVip.PrivilegeGoldChests, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.DailyFreeWorldChatCount != this.viewVip.DailyFreeWorldChatCount)
        {
            // A value of -1 selects a separate text with no count instead of the counted text.
            if(this.viewVip.DailyFreeWorldChatCount != -1)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyFreeWorldChatCount", this.viewVip.DailyFreeWorldChatCount, PluralUnit.TimesPerWeek), new object[0]));
            else
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("DailyFreeWorldChatCount2"), new object[0]));
        }

        if(oldVip == null || oldVip.WorldBossEnableAutoRevive != this.viewVip.WorldBossEnableAutoRevive)
        {
            if(this.viewVip.WorldBossEnableAutoRevive)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("WorldBossEnableAutoRevive"), new object[0]));
        }

        if(oldVip == null || oldVip.WorldBossEnableAutoFight != this.viewVip.WorldBossEnableAutoFight)
        {
            if(this.viewVip.WorldBossEnableAutoFight)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("WorldBossEnableAutoFight"), new object[0]));
        }

        if(oldVip == null || oldVip.DailyFreeLevelSweep != this.viewVip.DailyFreeLevelSweep)
        {
            // As with world chat, -1 switches to the DailyFreeLevelSweep2 text, which has no
            // count.
            if(this.viewVip.DailyFreeLevelSweep != -1)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("DailyFreeLevelSweep"), this.viewVip.DailyFreeLevelSweep));
            else
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("DailyFreeLevelSweep2"), new object[0]));
        }

        // The element level count row is skipped entirely when the jpElement version flag is set.
        if(!PluginSingleton<VersionMgr>.Instance.jpElement)
        {
            if(oldVip == null || oldVip.ElementLevelCount != this.viewVip.ElementLevelCount)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("ElementLevelCount", this.viewVip.ElementLevelCount, PluralUnit.TimesPerMonth), new object[0]));
        }

        if(oldVip == null || oldVip.DailyFrequencyBuySkillPoint != this.viewVip.DailyFrequencyBuySkillPoint)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyFrequencyBuySkillPoint", this.viewVip.DailyFrequencyBuySkillPoint, PluralUnit.TimesPerDay), new object[0]));

        if(oldVip == null || oldVip.DailyTJArenaChallengeCount != this.viewVip.DailyTJArenaChallengeCount)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("DailyTJArenaChallengeCount", this.viewVip.DailyTJArenaChallengeCount, PluralUnit.TimesPerTwelveHour), new object[0]));

        if(oldVip == null || oldVip.TJArenaGoldRewardRate != this.viewVip.TJArenaGoldRewardRate)
        {
            // Added only when the rate changed and the new rate is at least 200; the line carries
            // no number.
            if(this.viewVip.TJArenaGoldRewardRate >= 200)
                this.AddVipDescInfo(num++, GameMessage.GetLang("TJArenaGoldRewardRate"));
        }

        if(oldVip == null || oldVip.DailyTJArenaAddSweep != this.viewVip.DailyTJArenaAddSweep)
        {
            if(this.viewVip.DailyTJArenaAddSweep)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("DailyTJArenaAddSweep"), new object[0]));
        }

        if(oldVip == null || oldVip.ElementLevelSweep != this.viewVip.ElementLevelSweep)
        {
            if(this.viewVip.ElementLevelSweep)
                this.AddVipDescInfo(num++, GameMessage.GetLang("ElementLevelSweep"));
        }
        
        // The crit list is compared only against an existing baseline, so it adds no line at level
        // 0. A different length, or the first differing element, adds one line; the break keeps it
        // to one.
        if(oldVip != null)
        {
            if(this.viewVip.CritUpLevelList.Count != oldVip.CritUpLevelList.Count)
            {
                this.AddVipDescInfo(num++, GameMessage.GetLang("CritUpLevelList"));
            }
            else
            {
                for(int index = 0; index < this.viewVip.CritUpLevelList.Count; ++index)
                {
                    if(this.viewVip.CritUpLevelList[index] != oldVip.CritUpLevelList[index])
                    {
                        this.AddVipDescInfo(num++, GameMessage.GetLang("CritUpLevelList"));
                        break;
                    }
                }
            }
        }

        // Same rule as the other flags: the row appears only when CanCleanSweep is true and
        // differs from the baseline.
        if(oldVip == null || oldVip.CanCleanSweep != this.viewVip.CanCleanSweep)
        {
            if(this.viewVip.CanCleanSweep)
                this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("CanCleanSweep"), new object[0]));
        }

        RefEquipWashConditions repeatWashConditions = RefEquipWashConditions.GetEquipWashConditions(EquipWashType.Repeat);
        // Added when this exact level equals the level the repeat wash condition requires,
        // whatever the lower level had. A missing condition skips the row.
        if(repeatWashConditions != null && this.viewVip.VIPLevel == repeatWashConditions.VipLevel)
            this.AddVipDescInfo(num++, GameMessage.GetLang("VipOpenExtremeWash"));

        // Levels above 0 also state that they contain the privileges of the level below; for
        // example, level 4 passes 3.
        if(this.viewVip.VIPLevel > 0)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetLang("VIPPrivilegeContains"), this.viewVip.VIPLevel - 1));

        // From here on, rows follow the same compare-with-baseline rule, each inserting the
        // current level's value.
        if(oldVip == null || oldVip.GarrisonCardNum != this.viewVip.GarrisonCardNum)
            this.AddVipDescInfo(num++, GameMessage.GetLang("MercenaryGuildNum", this.viewVip.GarrisonCardNum));

        if(oldVip == null || oldVip.OpenMine_LimitNum != this.viewVip.OpenMine_LimitNum)
            this.AddVipDescInfo(num++, GameMessage.GetDesc("DreamTreasureNum", this.viewVip.OpenMine_LimitNum, PluralUnit.DollarNum));

        if(oldVip == null || oldVip.DailyActivityItemMaxCount != this.viewVip.DailyActivityItemMaxCount)
            this.AddVipDescInfo(num++, string.Format(GameMessage.GetDesc("PhysicalDanNum", this.viewVip.DailyActivityItemMaxCount, PluralUnit.Ge), new object[0]));

        // This is the second check of ElementLevelSweep. The earlier row covers it turning on;
        // this one adds the clear row only when the lower level had it on, meaning it turned off.
        if(oldVip == null || oldVip.ElementLevelSweep != this.viewVip.ElementLevelSweep)
        {
            if(oldVip != null && oldVip.ElementLevelSweep)
                this.AddVipDescInfo(num++, GameMessage.GetLang("ElementsSweepClear"));
        }

        if(oldVip == null || oldVip.DailyNormalTrainCount != this.viewVip.DailyNormalTrainCount)
            this.AddVipDescInfo(num++, GameMessage.GetLang("DailyNormalTrainCount", viewVip.DailyNormalTrainCount));

        if(oldVip == null || oldVip.DailySpecialTrainCount != this.viewVip.DailySpecialTrainCount)
            this.AddVipDescInfo(num++, GameMessage.GetLang("DailySpecialTrainCount", viewVip.DailySpecialTrainCount));

        if(oldVip == null || oldVip.StatueVoteMaxCount != this.viewVip.StatueVoteMaxCount)
            this.AddVipDescInfo(num++, GameMessage.GetLang("StatueVoteMaxCount", viewVip.StatueVoteMaxCount));

        if(oldVip == null || oldVip.DailyRichRiskBuyDiceLimit != this.viewVip.DailyRichRiskBuyDiceLimit)
            this.AddVipDescInfo(num++, GameMessage.GetLang("DailyRichRiskBuyDiceLimit", viewVip.DailyRichRiskBuyDiceLimit));

        if(oldVip == null || oldVip.SearchLevelFetchTreasureCount != this.viewVip.SearchLevelFetchTreasureCount)
            this.AddVipDescInfo(num++, GameMessage.GetLang("SearchLevelFetchTreasureCount", viewVip.SearchLevelFetchTreasureCount));

        if(oldVip == null || oldVip.SearchLevelFetchRewardCount != this.viewVip.SearchLevelFetchRewardCount)
            this.AddVipDescInfo(num++, GameMessage.GetLang("SearchLevelFetchRewardCount", viewVip.SearchLevelFetchRewardCount));

        if(oldVip == null || oldVip.AddBattleAcceleration != this.viewVip.AddBattleAcceleration)
            this.AddVipDescInfo(num++, GameMessage.GetLang("AddBattleAcceleration"));

        // Lays out the rows now active and moves the scroll view back to its start, so the
        // refreshed list is seen from the top.
        this.vipInfoTable.Reposition();
        this.infoScroll.ResetPosition();
    }

    /// <summary>
    /// Writes a row's text into the label at _index, creating a new pooled label when none exists
    /// yet. Because rows arrive in order, the new label's key equals _index.
    /// </summary>
    private void AddVipDescInfo(int _index, string _str)
    {
        UILabel lable = null;
        if(!this.vipInfoLabelDict.TryGetValue(_index, out lable))
            lable = this.AddVipDescInfoObject();

        NGUITools.SetActive(lable.gameObject, true);
        lable.text = _str;
    }

    private UILabel AddVipDescInfoObject()
    {
        GameObject obj = NGUITools.AddChild(this.vipInfoTable.gameObject, this.vipInfoGO);
        UILabel cmp = obj.GetComponent<UILabel>();
        // GameObject names are 1-based while dictionary keys are 0-based; for example, the third
        // clone is named 3 under key 2.
        obj.name = string.Empty + (this.vipInfoLabelDict.Count + 1);
        this.vipInfoLabelDict.Add(this.vipInfoLabelDict.Count, cmp);
        return cmp;
    }
}
