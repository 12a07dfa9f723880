/// <summary>
/// The bag, opened beside the resource bar: a row for each item in it (ItemMgr); a row's click
/// opens the use of an item that can be used (a box, BagUseWindow), else shows where the item can
/// be got (ItemAccessWindow).
/// </summary>
public class BagWindow : ScreenWindow<BagWindow>
{
    RowList rows;

    public BagWindow() : base(ToggleWindow.Pack)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UISv_Item/UIGrid/Prefab_Item");
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        rows.Clear();
        foreach (ItemInfo item in PluginSingleton<ItemMgr>.Instance.itemList.Values)
        {
            BagItemGroup group = new BagItemGroup();
            group.InitGroup(rows.AddRow());
            group.SetData(new RewardStruct(PrizeType.Item, item.itemId, item.count));
            if (item.refItem != null && item.refItem.ItemUseType != ItemUseType.NONE && item.refItem.ItemUseType != ItemUseType.SELL_TO_COIN)
                group.SetOnClickCall(() => BaseWindowWrapper<BagUseWindow>.instance.OpenUse(group.itemData));
            else
                group.SetOnClickCall(() => BaseWindowWrapper<ItemAccessWindow>.instance.OpenWnd(group.itemData));
        }
    }
}
