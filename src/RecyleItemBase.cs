using UnityEngine;

/// <summary>
/// A thing of the recycle lists (a card, a piece of equipment, a chip, a rune): the item cell,
/// marked while chosen.
/// </summary>
public class RecyleItemBase : ItemGroup
{
    public RecyleItemData recyleItem;
    GameObject selectMark;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        selectMark = _parent.GetChildControl<Transform>("Spt_Select").gameObject;
    }

    public void SetGroupValue(RecyleItemData _item)
    {
        recyleItem = _item;
        SetGroupValue(_item.reward);
    }

    public void SetSelect(bool _select)
    {
        selectMark.SetActive(_select);
    }
}
