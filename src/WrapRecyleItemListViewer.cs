/*
 * Builds the list for the recycle screens. recyleType chooses the Get...Data method that fills
 * wrapData, and viewType chooses the category it loads. Setting ViewType to a new value rebuilds
 * the list at once and raises the static onViewTypeChanged. RefreshListView fills wrapData,
 * creates one T per entry and resets the grid, and the grid's updateItem callback (wired in Init)
 * binds pooled GameObjects to entries by index. Each entry is a RecyleItemData holding an item
 * type, a RewardStruct and an id. Owned cards and equipment use sId, chips and runes use ItemID,
 * and guardians use ID or sid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WrapRecyleItemListViewer<T> where T : RecyleItemBase, new()
{
    public delegate void ItemGroupNotify(T _group, RecyleItemData _itemData, int _index);
    
    public UIPanel itemListPanel;
    public UIScrollView scrollView;
    public UIWrapItem wrapGrid;
    public ItemGroupNotify ItemWrapOutEvent;
    public ItemGroupNotify ItemWrapEnterEvent;
    public ItemGroupNotify ItemClickEvent;
    /// <summary>
    /// Static, so one handler is shared by every instance of the same closed generic type.
    /// </summary>
    public static Action onViewTypeChanged;

    /// <summary>
    /// Changing this field does not rebuild the list. RefreshListView must be called to load data
    /// for the new type.
    /// </summary>
    public Recyle_Type recyleType = Recyle_Type.Melt;
    private Recyle_ViewType viewType = Recyle_ViewType.Card;
    public Recyle_ViewType ViewType
    {
        get
        {
            return viewType;
        }
        // Assigning the current value does nothing. Only a real change refreshes the list and
        // raises onViewTypeChanged.
        set
        {
            if (viewType != value)
            {
                viewType = value;
                RefreshListView();
                if (onViewTypeChanged != null)
                {
                    onViewTypeChanged();
                }
            }
        }
    }

    public Predicate<CardInfo> PredicateCard;
    public Comparison<CardInfo> SortCard;
    public Predicate<EquipInfo> PredicateEquip;
    public Comparison<EquipInfo> SortEquip;

    public List<RecyleItemData> wrapData = new List<RecyleItemData>();

    public List<T> wrapItemGroupList = new List<T>();

    public List<EventDelegate> RefreshCallback = new List<EventDelegate>();

    public void Init(UIPanel _panel)
    {
        if (_panel == null)
        {
            Debug.LogError("卡牌列表panel不存在或查找层级错误");
            return;
        }
        itemListPanel = _panel;
        wrapGrid = _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
        scrollView = _panel.gameObject.GetComponentInChildrenFast<UIScrollView>();
        wrapGrid.updateItem = UpdateScrollView;
    }

    /// <summary>
    /// There is no default case, so a type outside these five leaves wrapData as it was.
    /// </summary>
    private void ResetWrapData()
    {
        switch (recyleType)
        {
            case Recyle_Type.Melt:
                GetRecyleMeltData();
                break;
            case Recyle_Type.Recast:
                GetRecyleRecastData();
                break;
            case Recyle_Type.Sell:
                GetRecyleSellData();
                break;
            case Recyle_Type.Merge:
                GetRecyleMergeData();
                break;
            case Recyle_Type.Break:
                GetRecyleBreakData();
                break;
        }
    }
    public void RefreshListView()
    {
        ResetWrapData();

        wrapItemGroupList = new List<T>();
        for (int i = 0; i < wrapData.Count; ++i)
        {
            T group = new T();
            wrapItemGroupList.Add(group);
        }
        // Equals wrapData.Count, because one group was created per entry above.
        wrapGrid.allItemCount = wrapItemGroupList.Count;
        wrapGrid.ResetPosition();

        EventDelegate.Execute(RefreshCallback);
    }

    private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
    {
        // Indexes past the data count are ignored.
        if (_curIndex >= wrapData.Count)
        {
            return;
        }

        T itemGroup = wrapItemGroupList[_curIndex];
        RecyleItemData enterItemData = wrapData[_curIndex];
        itemGroup.InitGroup(_item);
        itemGroup.SetGroupValue(enterItemData);
        // The click closure captures this entry, so ClickItem looks up its current index at click
        // time.
        itemGroup.SetOnClickCall(() => { ClickItem(enterItemData); }, false);

        if (ItemWrapOutEvent != null)
        {
            T outItemGroup = wrapItemGroupList[_oldIndex];
            RecyleItemData outCardData = wrapData[_oldIndex];
            ItemWrapOutEvent(outItemGroup, outCardData, _oldIndex);
        }

        if (ItemWrapEnterEvent != null)
        {
            ItemWrapEnterEvent(itemGroup, enterItemData, _curIndex);
        }
    }

    public void RefreshRecyleItemView(RecyleItemData _itemData)
    {
        int index = wrapData.IndexOf(_itemData);
        if (index < 0)
        {
            return;
        }

        // Refreshes a visible row and raises the enter notice again, so per-row decorations set by
        // that handler are redrawn as well.
        if (index >= wrapGrid.FirstItemIndex && index < wrapGrid.LastItemIndex)
        {
            wrapItemGroupList[index].SetGroupValue(_itemData);
            ItemWrapEnterEvent(wrapItemGroupList[index], _itemData, index);
        }
    }
    public T GetItemGroup(RecyleItemData _itemData)
    {
        int index = wrapData.IndexOf(_itemData);
        if (index < 0)
        {
            return null;
        }

        if (index >= wrapGrid.FirstItemIndex && index < wrapGrid.LastItemIndex)
        {
            for (int i = 0; i < wrapItemGroupList.Count; ++i)
            {
                // Matches by Equals against each group's recyleItem, not by index.
                if (_itemData.Equals(wrapItemGroupList[i].recyleItem))
                {
                    return wrapItemGroupList[i];
                }
            }
        }
        return null;
    }

    public void ClickItem(RecyleItemData _recyleItemData)
    {
        int index = wrapData.IndexOf(_recyleItemData);
        // Unlike the other list viewers, an unknown entry returns early, so the click handler
        // never receives index -1.
        if (index == -1)
        {
            return;
        }
        if (ItemClickEvent != null)
        {
            T itemGroup = null;
            try
            {
                itemGroup = wrapItemGroupList[index];
            }
            catch
            {

            }
            ItemClickEvent(itemGroup, _recyleItemData, index);
        }
    }

    #region 生成数据
    /// <summary>
    /// Melt lists whole items first, then their chips. For the card view, owned cards are added,
    /// each with count 1, followed by card chips in Sort_Recyle_Melt_Chip order. Equipment follows
    /// the same pattern. The guardian chip view lists only chips.
    /// </summary>
    private void GetRecyleMeltData()
    {
        wrapData.Clear();
        switch(viewType)
        {
            case Recyle_ViewType.Card:
                List<CardInfo> cardList = CardListMgr.GetCardList(CardInfo.PredicateCard_Melt, CardInfo.SordCard_Recyle_Melt);
                for (int i = 0; i < cardList.Count; ++i)
                {
                    // Each owned card becomes a separate entry with count 1, identified by the
                    // card's sId.
                    RewardStruct reward = new RewardStruct(cardList[i].cardData, 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Card, reward, cardList[i].sId));
                }
                List<RewardStruct> cardChipList = PluginSingleton<ItemMgr>.Instance.GetCardChipList();
                cardChipList.Sort(RewardStruct.Sort_Recyle_Melt_Chip);
                for (int i = 0; i < cardChipList.Count; ++i)
                {
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.CardChip, cardChipList[i], cardChipList[i].ItemID));
                }
                break;
            case Recyle_ViewType.Equip:
                List<EquipInfo> equipList = ItemMgr.GetEquipList(EquipInfo.PredicateMelt, EquipInfo.Sort_Recyle_Melt);
                for (int i = 0; i < equipList.Count; ++i)
                {
                    RewardStruct equipReward = new RewardStruct(equipList[i], 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Equip, equipReward, equipList[i].sId));
                }
                List<RewardStruct> equipChipList = PluginSingleton<ItemMgr>.Instance.GetEquipChipList();
                equipChipList.Sort(RewardStruct.Sort_Recyle_Melt_Chip);
                for (int i = 0; i < equipChipList.Count; ++i)
                {
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.EquipChip, equipChipList[i], equipChipList[i].ItemID));
                }
                break;
            case Recyle_ViewType.GuardianChip:
                // Passes a null predicate and the melt chip sort. Each chip's id is its
                // guardiaChip.ID.
                List<GuardianChip> guaChipList = PluginSingleton<GuardianMgr>.Instance.GetGuardianChipList(null, GuardianChip.Sort_Recyle_Melt_Chip);
                for (int i = 0; i < guaChipList.Count; ++i)
                {
                    RewardStruct guaChipReward = new RewardStruct(guaChipList[i]);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.GuardianChip, guaChipReward, guaChipList[i].guardiaChip.ID));
                }
                break;
        }
    }

    /// <summary>
    /// Recast passes no sort for cards. Equipment uses the sell sort. Under the GuardianChip view
    /// this method lists whole guardians with item type Guardian, keyed by data.sid.
    /// </summary>
    private void GetRecyleRecastData()
    {
        wrapData.Clear();
        switch(viewType)
        {
            case Recyle_ViewType.Card:
                List<CardInfo> cardList = CardListMgr.GetCardList(CardInfo.PredicateCard_Recast, null);
                for (int i = 0; i < cardList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(cardList[i].cardData, 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Card, reward, cardList[i].sId));
                }
                break;
            case Recyle_ViewType.Equip:
                List<EquipInfo> equipList = ItemMgr.GetEquipList(EquipInfo.PredicateRecast, EquipInfo.Sort_Recyle_Sell);
                for (int i = 0; i < equipList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(equipList[i], 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Equip, reward, equipList[i].sId));
                }
                break;
            case Recyle_ViewType.GuardianChip:
                List<GuardianInfo> guardianList = GuardianMgr.GetGuardianList(GuardianInfo.PredicateRecast, GuardianInfo.Sort_Recyle_Sell);
                for (int i = 0; i < guardianList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(guardianList[i], 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Guardian, reward, guardianList[i].data.sid));
                }
                break;
        }
    }

    /// <summary>
    /// Sell fills only the Card and Equip views. Any other view type leaves wrapData empty after
    /// the Clear.
    /// </summary>
    private void GetRecyleSellData()
    {
        wrapData.Clear();
        switch(viewType)
        {
            case Recyle_ViewType.Card:
                List<CardInfo> cardList = CardListMgr.GetCardList(CardInfo.PredicateCard_Sell, CardInfo.Sort_Recyle_Sell);
                for (int i = 0; i < cardList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(cardList[i].cardData, 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Card, reward, cardList[i].sId));
                }
                break;
            case Recyle_ViewType.Equip:
                List<EquipInfo> equipList = ItemMgr.GetEquipList(EquipInfo.PredicateSell, EquipInfo.Sort_Recyle_Sell);
                for (int i = 0; i < equipList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(equipList[i], 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Equip, reward, equipList[i].sId));
                }
                break;
        }
    }

    /// <summary>
    /// Merge fills the Rune view from GetCanMergeRuneList, keyed by ItemID, and the Equip view from
    /// the merge predicate with the sell sort. Other view types stay empty.
    /// </summary>
    private void GetRecyleMergeData()
    {
        wrapData.Clear();
        switch(viewType)
        {
            case Recyle_ViewType.Rune:
                List<RewardStruct> runeList = PluginSingleton<ItemMgr>.Instance.GetCanMergeRuneList();
                for (int i = 0; i < runeList.Count; ++i)
                {
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Rune, runeList[i], runeList[i].ItemID));
                }
                break;
            case Recyle_ViewType.Equip:
                List<EquipInfo> equipList = ItemMgr.GetEquipList(EquipInfo.PredicateMerge, EquipInfo.Sort_Recyle_Sell);
                for (int i = 0; i < equipList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(equipList[i], 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Equip, reward, equipList[i].sId));
                }
                break;
        }
    }

    /// <summary>
    /// Break lists equipment only, using the same predicate and sort as melting. Other view types
    /// stay empty.
    /// </summary>
    private void GetRecyleBreakData()
    {
        wrapData.Clear();
        switch(viewType)
        {
            case Recyle_ViewType.Equip:
                List<EquipInfo> equipList = ItemMgr.GetEquipList(EquipInfo.PredicateMelt, EquipInfo.Sort_Recyle_Melt);
                for (int i = 0; i < equipList.Count; ++i)
                {
                    RewardStruct reward = new RewardStruct(equipList[i], 1);
                    wrapData.Add(new RecyleItemData(Recyle_ItemType.Equip, reward, equipList[i].sId));
                }
                break;
        }
    }
    #endregion
}
