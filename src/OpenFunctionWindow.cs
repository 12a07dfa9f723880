/// <summary>
/// 功能开启（兑换）提示界面
/// </summary>

using System;
using UnityEngine;
/// <summary>
/// Confirmation popup showing a title and a cost, whose sure button is enabled only when the given
/// count covers that cost.
/// </summary>
public class OpenFunctionWindow : BaseWindowWrapper<OpenFunctionWindow>
{
    public OpenFunctionWindow()
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        open = uiPrefab.GetChildControl<UIButton>("Btn_Sure");
        EventDelegate.Add(open.onClick, Confirm);
        cost = uiPrefab.GetChildControl<UILabelEx>("Lbl_Cost");
        title = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Closes first, then runs the callback stored by the last OpenFunctionTips, if any.
    /// </summary>
    void Confirm()
    {
        DoClose();
        if (confirm != null) confirm();
    }

    public void OpenFunctionTips(Int32 _cost,Int32 _count,String _title,EventDelegate.Callback _call)
    {
        title.text = _title;
        cost.text = _cost.ToString();
        // Equal amounts are enough: a cost of 50 with a count of 50 enables the button, while 49
        // disables it.
        open.isEnabled = _count >= _cost;
        confirm = _call;
        DoOpen();
    }

    UIButton open;
    UILabelEx cost;
    UILabelEx title;

    /// <summary>
    /// Replaced on each OpenFunctionTips call, so only the latest caller's action runs.
    /// </summary>
    EventDelegate.Callback confirm;

}
