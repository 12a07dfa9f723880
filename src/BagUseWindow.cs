using UnityEngine;

/// <summary>
/// Using a bag item: the item and how many to use at once (Ipt_Num, at least 1). Btn_Use sends the
/// use (8/5); a box's prizes open in the chests window, which can open the next one from here.
/// </summary>
public class BagUseWindow : PopupWindow<BagUseWindow>
{
    ItemGroup useItem = new ItemGroup();
    UIInputEx useNum;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        useItem.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_Item").gameObject);
        useNum = uiPrefab.GetChildControl<UIInputEx>("Ipt_Num");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Use").onClick, UseItem);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 5, OnUseItem);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 5, OnUseItem);
    }

    /// <summary>Opens the window on a bag item.</summary>
    public void OpenUse(RewardStruct _item)
    {
        Open();
        useItem.SetGroupValue(_item);
    }

    public ItemGroup GetUseItem()
    {
        return useItem;
    }

    public int GetMaxUseNum()
    {
        int num;
        return int.TryParse(useNum.value, out num) && num > 1 ? num : 1;
    }

    void UseItem()
    {
        int held = PluginSingleton<ItemMgr>.Instance.GetItemCount(useItem.itemData.ItemID);
        PluginSingleton<ItemMgr>.Instance.Send_UseItem(useItem.itemData.ItemID, Mathf.Min(GetMaxUseNum(), held));
    }

    void OnUseItem(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_UseItem.data data = _msg.GetPacketData<c2g.S_UseItem.data>();
        if (data.res != core.ProtoEnum.GeneralErrorResult.Succeed)
        {
            GameMessage.ShowMessage("UseFail");
            return;
        }
        BaseWindowWrapper<OpenChestsWindow>.instance.GetChests(data.prizeList, UnityEngineExtends.DoNothing, true);
    }
}
