using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen shown while a stage loads, with a tip. The fight screens wait for it: they open from
/// OnPreCloseCallBack, run as the loading screen begins to close.
/// </summary>
public class LoadingWindow : BaseWindowWrapper<LoadingWindow>
{
    public List<EventDelegate> OnPreCloseCallBack = new List<EventDelegate>();

    UILabelEx tips;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        tips = uiPrefab.GetChildControl<UILabelEx>("Lbl_Tips");
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefRandomLoadingTips tip = RefRandomLoadingTips.RandomTips();
        tips.text = tip != null ? GameMessage.GetLang(tip.GetTips()) : string.Empty;
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        EventDelegate.Execute(OnPreCloseCallBack);
    }
}
