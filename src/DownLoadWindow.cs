using System;
using UnityEngine;

/// <summary>
/// Tells of the downloads put off until after the tutorial (DownloadMgr.delayDownLoadList); its
/// continue button closes it and goes on.
/// </summary>
public class DownLoadWindow : BaseWindowWrapper<DownLoadWindow>
{
    UILabelEx content;
    Action onContinue;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Sure").onClick, Continue);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        content.text = PluginSingleton<DownloadMgr>.Instance.delayDownLoadList.Count.ToString();
    }

    /// <summary>Opens the window; its continue button then runs _continue.</summary>
    public void ContinueOpen(Action _continue)
    {
        onContinue = _continue;
        DoOpen();
    }

    void Continue()
    {
        DoClose();
        Action call = onContinue;
        onContinue = null;
        if (call != null)
            call();
    }
}
