/*
 * Shows the result of a card inherit: the receiving card's icon, stats, skill levels and
 * breakthrough attributes, plus the rewards granted. OnInitUIControlLogic looks up every control
 * once. OpenInheritResult fills those controls from the inherit data and the player's card list,
 * then opens the window, and OnOpen lays out the breakthrough list. Breakthrough rows and reward
 * items are pooled in two lists that grow on demand and are reused on later calls; entries beyond
 * the current data are cleared or hidden rather than destroyed.
 */
using System.Collections.Generic;
using c2g;
using UnityEngine;

public class UpgradeInheritEndWindow : BaseWindowWrapper<UpgradeInheritEndWindow>
{
    UISprite cardIcon;
    UISprite qualityIcon;
    UILabelEx cardName;
    UILabelEx starLevel;
    UILabelEx cardLevel;
    UILabelEx quality;
    UILabelEx activeSkillLv;
    UILabelEx leaderSkillLv;
    UILabelEx skillLevel1;
    UILabelEx skillLevel2;
    UILabelEx skillLevel3;
    UILabelEx skillLevel4;
    UITable breakTable;
    UIPanel breakPanel;
    UIScrollView breakSv;
    GameObject breakAttrTmp;
    GameObject noneBreak;
    /// <summary>
    /// Pool of breakthrough rows cloned from breakAttrTmp; it only grows, and its first entries
    /// line up one to one with the sorted breakthrough list.
    /// </summary>
    List<UIBreakAttrGroup> breakAttrGroupList = new List<UIBreakAttrGroup>();

    GameObject noneItem;
    UITable table;
    GameObject temple;
    List<ItemGroup> itemList = new List<ItemGroup>();



    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        cardIcon = uiPrefab.GetChildControl<UISprite>("Container_Role/Spt_Icon");
        qualityIcon = uiPrefab.GetChildControl<UISprite>("Container_Role/Spt_Quality");
        cardName = uiPrefab.GetChildControl<UILabelEx>("Container_Role/Lbl_Name");
        starLevel = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Star/Lbl_Star");
        cardLevel = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Lv/Lbl_Lv");
        quality = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Quality/Lbl_Quality");
        activeSkillLv = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_KillSkill/Lbl_KillSkill");
        leaderSkillLv = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_CaptainSkill/Lbl_CaptainSkill");
        skillLevel1 = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Skill1/Lbl_Skill1");
        skillLevel2 = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Skill2/Lbl_Skill2");
        skillLevel3 = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Skill3/Lbl_Skill3");
        skillLevel4 = uiPrefab.GetChildControl<UILabelEx>("Attribute/Lbl_Skill4/Lbl_Skill4");

        //突破技能预制
        breakTable = uiPrefab.GetChildControl<UITable>("UISv_Breakthrough/Panel/UIGrid");
        // Empties the pool so that it starts in step with the table and template just looked up.
        breakAttrGroupList.Clear();
        breakPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Breakthrough/Panel");
        breakSv = uiPrefab.GetChildControl<UIScrollView>("UISv_Breakthrough/Panel");
        breakAttrTmp = uiPrefab.GetChildControl<Transform>("UISv_Breakthrough/Prefab_Ability").gameObject;
        breakAttrTmp.SetActive(false);
        noneBreak = uiPrefab.GetChildControl<Transform>("UISv_Breakthrough/Texture_Not").gameObject;

        //奖励预制
        itemList.Clear();
        noneItem = uiPrefab.GetChildControl<Transform>("UISv_Reward").gameObject;
        table = uiPrefab.GetChildControl<UITable>("UISv_Reward/Panel/UIGrid");
        temple = uiPrefab.GetChildControl<Transform>("UISv_Reward/Panel/Prefab_Reward").gameObject;

        // Adds the breakthrough scroll panel to the base window's subUIPanels list.
        subUIPanels.Add(breakPanel);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Repositions the breakthrough table and scrolls back to the start after rows were added
        // or cleared for this result.
        breakTable.Reposition();
        breakSv.ResetPosition();
    }

    public void OpenInheritResult(S_CardInherit.data _data)
    {
        var card = PluginSingleton<CardListMgr>.Instance.GetPlayerCardInfo(_data.toCardSid);
        RefIcon.SetSprite(cardIcon, RefModel.GetModel(card.cardData.ModelID).IconID);
        RefIcon.SetSprite(qualityIcon, card.cardData.IsAwaken ? "FightAwakeIcon" : PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(card.quality));
		// From quality 17 upward the quality icon is used even for an awakened card, replacing the
		// sprite set just above.
		if (card.quality >= 17)
		{
			RefIcon.SetSprite(qualityIcon, PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(card.quality));
		}
        cardName.text = card.cardData.GetName();
        starLevel.text = GameMessage.GetLang("Recyle_Star", card.starLevel);
        cardLevel.text = card.level.ToString();
        quality.text = GeneralDefine.GetQualityString(card.quality);
        activeSkillLv.text = card.activeSkillLv.ToString();
        leaderSkillLv.text = card.leaderSkillLv.ToString();

        // A slot shows its real level only when the card has that many passive skills, otherwise
        // the locked text; for example, a count of 2 fills slots 1 and 2 and locks slots 3 and 4.
        var count = card.GetPassiveSkillCount();
        //被动技能等级
        skillLevel1.text = count > 0 ? card.GetSkillRealLevel(0).ToString() : PluginSingleton<GeneralDefine>.Instance.SkillLocked;
        skillLevel2.text = count > 1 ? card.GetSkillRealLevel(1).ToString() : PluginSingleton<GeneralDefine>.Instance.SkillLocked;
        skillLevel3.text = count > 2 ? card.GetSkillRealLevel(2).ToString() : PluginSingleton<GeneralDefine>.Instance.SkillLocked;
        skillLevel4.text = count > 3 ? card.GetSkillRealLevel(3).ToString() : PluginSingleton<GeneralDefine>.Instance.SkillLocked;

        //突破属性
        var breakdatalist = new List<CardBreakInfo>(card.cardBreakInfos.Values);
        breakdatalist.Sort(CardBreakInfo.Sort);
        for (int i = 0; i < breakdatalist.Count; ++i)
        {
            // A row is created only when the pool is shorter than the list, so a later result with
            // fewer breakthroughs reuses the existing rows.
            if (i >= breakAttrGroupList.Count)
            {
                var breakAttrGroup = new UIBreakAttrGroup();
                breakAttrGroup.InitGroup(NGUITools.AddChild(breakTable.gameObject, breakAttrTmp));
                breakAttrGroupList.Add(breakAttrGroup);
            }
            breakAttrGroupList[i].SetGroup(breakdatalist[i]);
            // Names are zero padded to eight digits, so 3 becomes 00000003 and 12 becomes
            // 00000012, and any ordering of the children by name follows index order.
            breakAttrGroupList[i].parent.name = i.ToString("D8");
        }
        // Rows left over from an earlier, longer list are passed null instead of being destroyed.
        for (int i = breakdatalist.Count; i < breakAttrGroupList.Count; ++i)
        {
            breakAttrGroupList[i].SetGroup(null);
        }
        noneBreak.SetActive(breakdatalist.Count <= 0);

        //Award
        var rewardList = RefReward.GetRewardList(_data.prize);
        // Reward items use the same pooling as the breakthrough rows, but leftovers are hidden
        // with Show(false) instead of being cleared.
        for (var i = 0; i < rewardList.Count; i++)
        {
            if (i >= itemList.Count)
            {
                ItemGroup newItemGroup = new ItemGroup();
                newItemGroup.InitGroup(NGUITools.AddChild(table.gameObject, temple));
                itemList.Add(newItemGroup);
            }
            itemList[i].Show(true);
            itemList[i].SetGroupValue(rewardList[i], false);
        }
        for (var i = rewardList.Count; i < itemList.Count; i++)
        {
            itemList[i].Show(false);
        }
        // The UISv_Reward area itself is active only when at least one reward exists.
        noneItem.SetActive(rewardList.Count > 0);
        // The reward table is flagged for a later reposition, while the breakthrough table is
        // repositioned in OnOpen.
        table.repositionNow = true;

        DoOpen();
    }
}
