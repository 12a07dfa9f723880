/*
 * Shows the result of a recycle or merge action. Each of the two public entry points turns server
 * result data into a list of preview cards and a list of reward entries. It stores them, along
 * with gold, exp dust and a success flag, in instance fields and then calls Open. Opening runs
 * RefrehsWnd, which chooses a title from the recycle type, moves the scroll view depending on
 * whether a resource label shows, and fills the grid from pooled groups cloned from hidden
 * templates. The data must be set before Open, because a bare Open redraws whatever the last entry
 * point left behind.
 */
using System;
using System.Collections.Generic;
using c2g;
using core;
using core.ProtoEnum;
using UnityEngine;

public class RecyleSuccessWindow : BaseWindowWrapper<RecyleSuccessWindow>
{
    /// <summary>
    /// Hidden prefab children found in OnInitUIControlLogic; RefrehsWnd clones them under the grid
    /// whenever a pool needs another entry. They are static, so each window init reassigns them.
    /// </summary>
    static GameObject reward_Item_Template;
    static GameObject reward_Card_Template;
    /// <summary>
    /// Pools of row widgets that grow on demand and are never shrunk. Surplus entries are only
    /// hidden, so a pool holds as many groups as the longest list shown so far.
    /// </summary>
    List<RecyleRewardGroup> rewardItemGroupList = new List<RecyleRewardGroup>();
    List<CardItemGroup> cardGroupList = new List<CardItemGroup>();

    UILabelEx lblTitle;
    UIButton btnSure;

    UIPanel itemPanel;
    UIGrid itemTable;
    UIScrollView itemSv;

    UILabelEx lblGold;
    UILabelEx lblExpDust;
    UIGrid resourceGrid;

    GameObject uisvItem;

    /// <summary>
    /// Only the merge path can set this to false; RefrehsWnd then picks the merge-failure title.
    /// </summary>
    bool success = true;

    Recyle_Type recyleType;
    int gold;
    int expDust;
    /// <summary>
    /// Both lists are replaced by each Open* entry point, so a new result never mixes with the
    /// previous one.
    /// </summary>
    List<RewardStruct> rsList = new List<RewardStruct>();
    List<CardInfo> cardList = new List<CardInfo>();

    /// <summary>
    /// Binds one card preview prefab: InitGroup caches its child widgets and SetGroupValue fills
    /// them from a CardInfo.
    /// </summary>
    public class CardItemGroup : UIGroup
    {
        public long sid;

        public UILabelEx lblLevel;
        public UISprite sptIcon;
        public UISprite sptItemBg;
        public UISprite sptQuality;

        /// <summary>
        /// One slot per possible star, sized from the configured maximum. A slot whose child path
        /// is not found stays null and is skipped by SetStar.
        /// </summary>
        public Transform[] starGroup = new Transform[PluginSingleton<GeneralDefine>.Instance.MaxCardStarLevel];

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            // The root needs an event trigger to serve as the group button; AddMissingComponent
            // adds one only when none is present.
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);

            lblLevel = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
            sptIcon = _parent.GetChildControl<UISprite>("Spt_Portrait");
            sptItemBg = _parent.GetChildControl<UISprite>("Spt_Bg");
            sptQuality = _parent.GetChildControl<UISprite>("Spt_Quality");

            for (int i = 0; i < starGroup.Length; i++ )
            {
                // Star children are numbered from 1, so slot i maps to Spt_Star(i+1); for example,
                // slot 0 is Spt_Star1.
                starGroup[i] = _parent.GetChildControl<Transform>("Spt_Star/Spt_Star" + (i + 1));
            }
        }

        public virtual void SetGroupValue(CardInfo _card)
        {
            // A null card returns early and leaves the widgets showing their previous values.
            if (_card == null)
            {
                return;
            }

            lblLevel.SetActive(true);
            lblLevel.text = ("[b]" + _card.level).ToString();

            RefIcon.SetSprite(sptIcon, RefModel.GetModel(_card.cardData.ModelID).GetIconID());
            // Awakened cards get the awaken icon in place of the quality icon.
            RefIcon.SetSprite(sptQuality, _card.cardData.IsAwaken ? "FightAwakeIcon" : PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(_card.quality));
            // Quality 17 and above goes back to the quality icon, overriding the awaken choice
            // made just above.
            if (_card.quality >= 17)
            {
                RefIcon.SetSprite(sptQuality, PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(_card.quality));
            }
            SetStar(_card.starLevel);
        }

        /// <summary>
        /// Shows the first _starLevel slots and hides the rest; for example, level 3 with 5 slots
        /// shows slots 0–2 and hides slots 3–4. _starLevel must not exceed starGroup.Length,
        /// because the first loop indexes the array directly.
        /// </summary>
        void SetStar(int _starLevel)
        {
            for (int i = 0; i < _starLevel; i++)
            {
                if (starGroup[i] != null)
                {
                    starGroup[i].gameObject.SetActive(true);
                }
            }
            for (int i = _starLevel; i < starGroup.Length; i++)
            {
                if (starGroup[i] != null)
                {
                    starGroup[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Caches every widget once per window instance and empties both pools, so groups built for an
    /// earlier prefab are not reused.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        rewardItemGroupList.Clear();
        cardGroupList.Clear();

        lblTitle = uiPrefab.GetChildControl<UILabelEx>("Spt_Bg/Lbl_Title");
        btnSure = uiPrefab.GetChildControl<UIButton>("Btn_Sure");
        itemPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Item/Panel");
        itemTable = itemPanel.gameObject.GetComponentInChildrenFast<UIGrid>();
        itemSv = itemPanel.gameObject.GetComponentInChildrenFast<UIScrollView>();
        uisvItem = uiPrefab.GetChildControl<Transform>("UISv_Item").gameObject;
        subUIPanels.Add(itemPanel);

        lblGold = uiPrefab.GetChildControl<UILabelEx>("Resources/Lbl_Gold");
        lblExpDust = uiPrefab.GetChildControl<UILabelEx>("Resources/Lbl_Exp");
        resourceGrid = uiPrefab.GetChildControl<UIGrid>("Resources");

        // Set replaces any existing handlers, so the sure button only closes the window.
        EventDelegate.Set(btnSure.onClick, Close);

        reward_Item_Template = uiPrefab.GetChildControl<Transform>("UISv_Item/Prefab_Item").gameObject;
        // Templates stay hidden, and clones inherit that inactive state, which is why RefrehsWnd
        // activates each group it fills.
        reward_Item_Template.SetActive(false);

        reward_Card_Template = uiPrefab.GetChildControl<Transform>("UISv_Item/Prefab_Hero").gameObject;
        reward_Card_Template.SetActive(false);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Redraws on every open from whatever the last Open* call stored.
        RefrehsWnd();
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Converts a sell or recycle result into the display lists, then opens the window. Each
    /// parallel pair (refCardId/refCardCount, refEquipId/refEquipCount, runeIdList/runeCountList,
    /// itemIdList/itemCountList, uniformItemIdList/uniformItemCountList) is looped by its id list's
    /// count, so each count list must be at least as long as its id list.
    /// </summary>
    public void OpenSuccessWindow(SellResultData _resultData)
    {
        gold = _resultData.itemInfo.gold;
        expDust = _resultData.itemInfo.expDust;
        recyleType = _resultData.type;
        success = true;
        cardList = new List<CardInfo>();
        if (_resultData.itemInfo.refId != 0)
        {
            // A nonzero refId implies one card, and refCount adds extra copies; refCount 2 gives
            // three cards.
            int count = 1 + _resultData.itemInfo.refCount;
            for (int i = 0; i < count; ++i)
            {
                // The lookup runs once per copy. An unknown id skips that copy, so cardList can
                // end up shorter than count.
                RefCard refCard = RefCard.GetCardData(_resultData.itemInfo.refId);
                if (refCard == null)
                {
                    continue;
                }
                CardInfo card = new CardInfo();
                card.level = 1;
                card.cardData = refCard;
                // Preview cards are level 1 at the first entry of the card's StarLevel table, so
                // that table must be non-empty.
                card.starLevel = card.cardData.StarLevel[0];
                cardList.Add(card);
            }
        }
        for (int k = 0; k < _resultData.itemInfo.refCardId.Count; ++k)
        {
            int cardId = _resultData.itemInfo.refCardId[k];
            int count2 = _resultData.itemInfo.refCardCount[k];
            for (int j = 0; j < count2; ++j)
            {
                RefCard refCard2 = RefCard.GetCardData(cardId);
                if (refCard2 == null)
                {
                    continue;
                }
                CardInfo card2 = new CardInfo();
                card2.level = 1;
                card2.cardData = refCard2;
                card2.starLevel = card2.cardData.StarLevel[0];
                cardList.Add(card2);
            }
        }

        // Equipment expands to one entry of quantity 1 per piece, so three of one equip id take
        // three grid cells. Runes and items below keep their count in a single entry.
        rsList = new List<RewardStruct>();
        if (_resultData.itemInfo.equipRefId != 0)
        {
            rsList.Add(new RewardStruct(PrizeType.PRIZE_EQUIPROOM, _resultData.itemInfo.equipRefId, 1));
        }
        for (int k = 0; k < _resultData.itemInfo.refEquipId.Count; ++k)
        {
            int equipId = _resultData.itemInfo.refEquipId[k];
            int count2 = _resultData.itemInfo.refEquipCount[k];
            for (int j = 0; j < count2; ++j)
            {
                rsList.Add(new RewardStruct(PrizeType.PRIZE_EQUIPROOM, equipId, 1));
            }
        }
        if (_resultData.itemInfo.soulCrystalCount > 0)
        {
            // Soul crystals display through a fixed uniform item reference rather than an id
            // carried in the result.
            RefUniformItem soulItem = RefUniformItem.GetRef(10);
            rsList.Add(new RewardStruct(soulItem, _resultData.itemInfo.soulCrystalCount));
        }
        if (_resultData.itemInfo.evolveStoneCount > 0)
        {
            // Evolve stones and broad beans use fixed item ids, with the result count as the
            // quantity.
            rsList.Add(new RewardStruct(PrizeType.Item, 100L, _resultData.itemInfo.evolveStoneCount));
        }
        if (_resultData.itemInfo.refBroadBeanCount > 0)
        {
            rsList.Add(new RewardStruct(PrizeType.Item, 91L, _resultData.itemInfo.refBroadBeanCount));
        }
        if (_resultData.itemInfo.guardianRope > 0) {
            // The rope entry carries no item id; zero is passed in its place.
            rsList.Add(new RewardStruct(PrizeType.PRIZE_LEGACY_ROPE, 0, _resultData.itemInfo.guardianRope));
        }
        for (int k = 0; k < _resultData.itemInfo.runeIdList.Count; ++k)
        {
            int runeId = _resultData.itemInfo.runeIdList[k];
            int count = _resultData.itemInfo.runeCountList[k];
            rsList.Add(new RewardStruct(PrizeType.PRIZE_RUNE, runeId, count));
        }
        for (int k = 0; k < _resultData.itemInfo.itemIdList.Count; ++k)
        {
            int itemId = _resultData.itemInfo.itemIdList[k];
            int count = _resultData.itemInfo.itemCountList[k];
            rsList.Add(new RewardStruct(PrizeType.Item, itemId, count));
        }
        for (int k = 0; k < _resultData.itemInfo.uniformItemIdList.Count; ++k)
        {
            // Unknown uniform item ids are skipped together with their count.
            RefUniformItem item = RefUniformItem.GetRef(_resultData.itemInfo.uniformItemIdList[k]);
            if (item == null)
            {
                continue;
            }
            int count = _resultData.itemInfo.uniformItemCountList[k];
            rsList.Add(new RewardStruct(item, count));
        }

        Open();
    }

    /// <summary>
    /// Fills the same fields from a composite result. expDust is forced to 0 and no cards are
    /// listed, so only gold can appear in the resource row. One main entry is added: the success
    /// object on success, otherwise the failed object, typed as a rune or as equipment by the
    /// composite type.
    /// </summary>
    public void OpenMergeResultWindow(S_CompositeItem.data _res)
    {
        gold = _res.gold;
        expDust = 0;
        recyleType = Recyle_Type.Merge;
        success = _res.success;
        cardList = new List<CardInfo>();
        rsList = new List<RewardStruct>();
        if (_res.success)
        {
            if (_res.type == ItemCompositeType.COMPOSITE_TYPE_RUNE)
            {
                rsList.Add(new RewardStruct(PrizeType.PRIZE_RUNE, _res.successobjid, 1));
            }
            else
            {
                rsList.Add(new RewardStruct(PrizeType.PRIZE_EQUIPROOM, _res.successobjid, 1));
            }
        } else {
          if(_res.type == ItemCompositeType.COMPOSITE_TYPE_RUNE)
          {
              rsList.Add(new RewardStruct(PrizeType.PRIZE_RUNE, _res.failedobjid, 1));
          } else {
              rsList.Add(new RewardStruct(PrizeType.PRIZE_EQUIPROOM, _res.failedobjid, 1));
          }
        }
        // Chips are appended only when chipnum is positive. For rune composites they become a rune
        // entry; for other types they become a Gold prize entry that carries failedchip as its id.
        if (_res.chipnum > 0)
        {
            if (_res.type == ItemCompositeType.COMPOSITE_TYPE_RUNE)
            {
                rsList.Add(new RewardStruct(PrizeType.PRIZE_RUNE, _res.failedchip, _res.chipnum));
            }
            else
            {
                rsList.Add(new RewardStruct(PrizeType.Gold, _res.failedchip, _res.chipnum));
            }
        }
        Open();
    }

    void RefrehsWnd()
    {
        // A recycle type with no case here leaves the title from the previous open.
        switch (recyleType)
        {
            case Recyle_Type.Melt:
                lblTitle.text = GameMessage.GetLang("Recyle_Melt_Success");
                break;
            case Recyle_Type.Recast:
                lblTitle.text = GameMessage.GetLang("Recyle_Recast_Success");
                break;
            case Recyle_Type.Sell:
                lblTitle.text = GameMessage.GetLang("Recyle_Sell_Success");
                break;
            case Recyle_Type.Merge:
                if(success) {
                    lblTitle.text = GameMessage.GetLang("Recyle_Merge_Success");
                } else {
                    lblTitle.text = GameMessage.GetLang("Recyle_Merge_Faild");
                }
                break;
            case Recyle_Type.Break:
                lblTitle.text = GameMessage.GetLang("Recyle_Break_Success");
                break;
        }
        // When a resource label is visible, the scroll view sits lower at y -25 to leave room for
        // it; otherwise it moves up to y 15.
        if (gold > 0 || expDust > 0)
        {
            uisvItem.transform.localPosition = new Vector3(0, -25f, 0);
        }
        else {
            uisvItem.transform.localPosition = new Vector3(0, 15f, 0);
        }
        lblGold.text = gold.ToString();
        lblGold.SetActive(gold > 0);
        lblExpDust.SetActive(expDust > 0);
        lblExpDust.text = expDust.ToString();

        // update card reward
        itemSv.Press(true);
        itemSv.ResetPosition();
        int itemCnt = 0;
        // Cards are placed first, then items; itemCnt keeps counting across both loops.
        for (int i = 0; i < cardList.Count; i++)
        {
            CardItemGroup group = null;
            if (i >= cardGroupList.Count)
            {
                group = new CardItemGroup();
                group.InitGroup(NGUITools.AddChild(itemTable.gameObject, reward_Card_Template));
                cardGroupList.Add(group);
            }
            cardGroupList[i].parent.gameObject.SetActive(true);
            cardGroupList[i].SetGroupValue(cardList[i]);
            // Each name is the running index zero-padded to 8 digits (12 becomes 00000012), so
            // name order matches fill order across cards and items.
            cardGroupList[i].parent.name = itemCnt.ToString("D8");
            ++itemCnt;
        }
        // Pooled groups left over from a longer earlier list are hidden, not destroyed.
        for (int i = cardList.Count; i < cardGroupList.Count; i++)
        {
            cardGroupList[i].parent.SetActive(false);
        }

        // update reward item
        for (int i = 0; i < rsList.Count; i++)
        {
            RecyleRewardGroup group = null;
            if (i >= rewardItemGroupList.Count) {
                group = new RecyleRewardGroup();
                group.InitGroup(NGUITools.AddChild(itemTable.gameObject, reward_Item_Template));
                rewardItemGroupList.Add(group);
            }
            // Takes the group from the pool whether it was just created or reused.
            group = rewardItemGroupList[i];
            group.parent.SetActive(true);
            group.SetData(rsList[i]);
            group.parent.name = itemCnt.ToString("D8");
            ++itemCnt;
        }
        for (int i = rsList.Count; i < rewardItemGroupList.Count; i++) {
            rewardItemGroupList[i].parent.SetActive(false);
        }

        // Both grids lay out again after the activation changes above, so hidden rows leave no
        // gaps.
        itemTable.repositionNow = true;
        resourceGrid.repositionNow = true;
    }
}
