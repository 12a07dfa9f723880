using UnityEngine;

/// <summary>
/// The first recharge gift, opened as a screen of its own; its buy button goes to the crystal shop,
/// whose purchases go through the platform store. It remembers the day it was last shown.
/// </summary>
public class FirstBuyWindow : PopupWindow<FirstBuyWindow>
{
    const string LocalKey_TipsDay = "FirstBuyTipsDay";

    /// <summary>Where the player opened it from.</summary>
    public EnterPoint enterPoint;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Buy").onClick, DefaultOpen.OpenRechargeWindow);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        LocalSave.SetString(LocalKey_TipsDay, Today());
    }

    /// <summary>Whether the window has been shown today (by the server's clock).</summary>
    public static bool isTipsFirstBuyToday()
    {
        return LocalSave.GetString(LocalKey_TipsDay) == Today();
    }

    static string Today()
    {
        return PluginSingleton<VersionMgr>.Instance.serverNow.ToString("yyyyMMdd");
    }
}
