using UnityEngine;

/// <summary>
/// The tip of a thing, a skill or a buff: icon, name, a second line and the description.
/// </summary>
public class ItemToolTips : ToolTips<ItemToolTips>
{
    readonly UISprite icon;
    readonly UILabelEx itemName;
    readonly UILabelEx line;
    readonly UILabelEx desc;

    public ItemToolTips()
    {
        icon = tips.GetChildControl<UISprite>("Spt_Icon");
        itemName = tips.GetChildControl<UILabelEx>("Lbl_Name");
        line = tips.GetChildControl<UILabelEx>("Lbl_Line");
        desc = tips.GetChildControl<UILabelEx>("Lbl_Desc");
    }

    public void ShowItemTips(GameObject _target, UIWidget.Pivot _pivot, string _iconId, string _name, string _line, string _desc)
    {
        RefIcon.SetSprite(icon, _iconId);
        itemName.text = _name;
        line.text = _line;
        desc.text = _desc;
        ShowAt(_target, _pivot);
    }

    /// <summary>A thing's tip: its name, its count and its description ("UniformItemDesc_" + its uniform id).</summary>
    public void ShowItemTips(GameObject _target, UIWidget.Pivot _pivot, RewardStruct _item)
    {
        if (_item == null)
        {
            HideToolTips();
            return;
        }
        ShowItemTips(_target, _pivot, RefUniformItem.GetItemIconID(_item.ItemType, _item.ItemID), _item.itemName,
            "x" + _item.count, GameMessage.GetLang("UniformItemDesc_" + _item.UniformID));
    }
}
