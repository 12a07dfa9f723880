using UnityEngine;

/// <summary>
/// A thing and its count (a reward, a cost, a bag row): its icon, its quality frame (the chip
/// frame for a card chip) and the count. With UseItemTips, pressing it shows its tip.
/// </summary>
public class ItemGroup : UIGroup
{
    public RewardStruct itemData;
    public UISprite itemSprite;
    public UISprite itemBg;
    public UISprite itemQuality;
    public UILabelEx itemNumber;
    public bool isChip;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        itemSprite = _parent.GetChildControl<UISprite>("Spt_Icon");
        itemBg = _parent.GetChildControl<UISprite>("Spt_Bg");
        itemQuality = _parent.GetChildControl<UISprite>("Spt_Quality");
        itemNumber = _parent.GetChildControl<UILabelEx>("Lbl_Num");
    }

    /// <summary>Shows the thing and its count ("x" before it with isShowX); null shows nothing.</summary>
    public virtual void SetGroupValue(RewardStruct _struct, bool isShowX = false)
    {
        itemData = _struct;
        if (_struct == null)
        {
            ClearGroup();
            return;
        }
        sid = _struct.UniformID;
        SetIcon(_struct.ItemType, _struct.ItemID);
        itemNumber.text = (isShowX ? "x" : string.Empty) + _struct.count;
    }

    protected virtual void SetIcon(PrizeType _type, int _id)
    {
        isChip = RefUniformItem.IsChip(_type, _id);
        RefIcon.SetSprite(itemSprite, RefUniformItem.GetItemIconID(_type, _id));
        int quality = itemData != null ? itemData.quality : 0;
        GeneralDefine define = PluginSingleton<GeneralDefine>.Instance;
        RefIcon.SetSprite(itemQuality, isChip ? define.GetChipQualityIcon(quality) : define.GetQualityIcon(quality));
    }

    public void Show(bool _show)
    {
        parent.SetActive(_show);
    }

    /// <summary>Pressing the thing shows its tip on the pivot's side; letting go hides it.</summary>
    public void UseItemTips(UIWidget.Pivot _pivot = UIWidget.Pivot.Top)
    {
        EventDelegate.Set(groupButton.onPress, () => ItemToolTips.Instance.ShowItemTips(parent, _pivot, itemData));
        EventDelegate.Set(groupButton.onRelease, ItemToolTips.Instance.HideToolTips);
    }

    protected override void ClearGroup()
    {
        base.ClearGroup();
        isChip = false;
        RefIcon.SetSprite(itemSprite, string.Empty);
        RefIcon.SetSprite(itemQuality, string.Empty);
        itemNumber.text = string.Empty;
    }
}
