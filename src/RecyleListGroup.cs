using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A recycle tab that lists the things its kind of recycling takes (of the view kind shown),
/// chosen and unchosen by a click, with how many are chosen; its button recycles the chosen ones
/// (RecyleMgr). Opening the tab starts with none chosen.
/// </summary>
public abstract class RecyleListGroup : RecyleBaseGroup
{
    protected readonly WrapRecyleItemListViewer<RecyleItemBase> listView = new WrapRecyleItemListViewer<RecyleItemBase>();
    protected readonly List<RecyleItemData> selected = new List<RecyleItemData>();
    readonly Recyle_ViewType firstView;
    UILabelEx amount;

    protected RecyleListGroup(Recyle_Type _type, Recyle_ViewType _firstView)
    {
        listView.recyleType = _type;
        firstView = _firstView;
    }

    public override void OnInitUI(RecyleWindow _window, GameObject _parent)
    {
        base.OnInitUI(_window, _parent);
        amount = _parent.GetChildControl<UILabelEx>("Lbl_Amount");
        listView.Init(_parent.GetChildControl<UIPanel>("UISv_Item"));
        listView.ItemClickEvent = OnClickItem;
        listView.ItemWrapEnterEvent = (group, item, index) => group.SetSelect(selected.Contains(item));
        EventDelegate.Set(_parent.GetChildControl<UIButton>("Btn_Recyle").onClick, () => Singleton<RecyleMgr>.Instance.Send_Recyle(listView.recyleType, selected));
    }

    public override void SetActive(bool _active)
    {
        base.SetActive(_active);
        if (_active)
        {
            Refresh();
        }
    }

    public override void Refresh()
    {
        selected.Clear();
        if (listView.ViewType != firstView)
            listView.ViewType = firstView;
        else
            listView.RefreshListView();
        RefreshAmount();
    }

    /// <summary>Shows how many things are chosen.</summary>
    public void RefreshAmount(params object[] _objs)
    {
        amount.text = selected.Count.ToString();
    }

    void OnClickItem(RecyleItemBase _group, RecyleItemData _item, int _index)
    {
        if (!selected.Remove(_item))
        {
            selected.Add(_item);
        }
        if (_group != null)
        {
            _group.SetSelect(selected.Contains(_item));
        }
        RefreshAmount();
    }
}
