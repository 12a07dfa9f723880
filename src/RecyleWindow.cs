/*
 * Hosts five recycle tabs (melt, recast, sell, merge, break), each backed by a RecyleBaseGroup
 * subclass that owns one content subtree. Tab buttons go through the CurTab setter, which redraws
 * only on an actual change. RefrehsWnd hides every group, shows the current one, sends a guide
 * check and refreshes the lock labels. DefaultOpen gates a requested tab on its unlock state and
 * records it in autoRedirect, which OnOpen reads and then resets, falling back to Sell.
 * Resource-bar messages are registered in OnPreOpen and removed in OnPreClose, so group refresh
 * callbacks run only while the window is open.
 */
using c2g;
using core;
using UnityEngine;

public class RecyleWindow : BaseWindowWrapper<RecyleWindow>
{
    /// <summary>
    /// Tab requested by DefaultOpen for the next open; None means no request.
    /// </summary>
    Recyle_Type autoRedirect;

    UIButton btnTab_Melt;
    UIButton btnTab_Recast;
    UIButton btnTab_Sell;
    UIButton btnTab_Merge;
    UIButton btnTab_Break;

    UILabelEx lockRebirth;
    UILabelEx lockMerge;
    UILabelEx lockMelt;
    UILabelEx lockBreak;

    /// <summary>
    /// Sell is the default tab. OnOpen writes this field directly, so the setter's change check is
    /// bypassed there.
    /// </summary>
    Recyle_Type curTab = Recyle_Type.Sell;
    public RecyleMeltGroup meltGroup = new RecyleMeltGroup();
    public RecyleRecastGroup recastGroup = new RecyleRecastGroup();
    public RecyleSellGroup sellGroup = new RecyleSellGroup();
    public RecyleMergeGroup mergeGroup = new RecyleMergeGroup();
    public RecyleBreakGroup breakGroup = new RecyleBreakGroup();

    /// <summary>
    /// Write-only. Assigning the tab already shown does nothing, so a repeated click does not rerun
    /// the redraw or its guide messages.
    /// </summary>
    public Recyle_Type CurTab
    {
        set
        {
            if (curTab != value)
            {
                curTab = value;
                RefrehsWnd();
            }
        }
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnTab_Melt = uiPrefab.GetChildControl<UIButton>("Tge_Soul");
        // Each handler only switches the tab; all showing and hiding happens in RefrehsWnd.
        EventDelegate.Add(btnTab_Melt.onClick, () =>
        {
            CurTab = Recyle_Type.Melt;
        });
        btnTab_Recast = uiPrefab.GetChildControl<UIButton>("Tge_Relive");
        EventDelegate.Add(btnTab_Recast.onClick, () =>
        {
            CurTab = Recyle_Type.Recast;
        });
        btnTab_Sell = uiPrefab.GetChildControl<UIButton>("Tge_Sell");
        EventDelegate.Add(btnTab_Sell.onClick, () =>
        {
            CurTab = Recyle_Type.Sell;
        });
        btnTab_Merge = uiPrefab.GetChildControl<UIButton>("Tge_Merge");
        EventDelegate.Add(btnTab_Merge.onClick, () =>
        {
            CurTab = Recyle_Type.Merge;
        });
        btnTab_Break = uiPrefab.GetChildControl<UIButton>("Tge_Resolve");
        EventDelegate.Add(btnTab_Break.onClick, () =>
        {
            CurTab = Recyle_Type.Break;
        });

        // Each group binds to its own content subtree and keeps this window as its owner.
        meltGroup.OnInitUI(this, uiPrefab.GetChildControl<Transform>("Content_Soul").gameObject);
        recastGroup.OnInitUI(this, uiPrefab.GetChildControl<Transform>("Content_Relive").gameObject);
        sellGroup.OnInitUI(this, uiPrefab.GetChildControl<Transform>("Content_Sell").gameObject);
        mergeGroup.OnInitUI(this, uiPrefab.GetChildControl<Transform>("Content_Merge").gameObject);
        breakGroup.OnInitUI(this, uiPrefab.GetChildControl<Transform>("Content_Resolve").gameObject);

        lockRebirth = uiPrefab.GetChildControl<UILabelEx>("Relive_OpenLevel");
        lockMerge = uiPrefab.GetChildControl<UILabelEx>("Merge_OpenLevel");
        lockMelt = uiPrefab.GetChildControl<UILabelEx>("Soul_OpenLevel");
        lockBreak = uiPrefab.GetChildControl<UILabelEx>("Resolve_OpenLevel");

        // All contents start hidden until OnOpen picks a tab.
        DisableAllTab();
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // The break group registers two handlers on the same message; each needs the matching
        // Unregister in OnPreClose, or it keeps firing after close.
        WinMsg.RegisterMsg(WinMsgType.RefreshResourceBar, meltGroup.RefreshAmount);
        WinMsg.RegisterMsg(WinMsgType.RefreshResourceBar, sellGroup.RefreshAmount);
        WinMsg.RegisterMsg(WinMsgType.RefreshResourceBar, breakGroup.RefreshAmount);
        WinMsg.RegisterMsg(WinMsgType.RefreshResourceBar, breakGroup.RefreshDc);

        PlayerResourceBarWindow.instance.SwitchWindow(ToggleWindow.Recyle);
        // The return hook is added here and removed in OnPreClose, so OnReturn is attached only
        // while the window is open.
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnPreClose() {
        WinMsg.UnregisterMsg(WinMsgType.RefreshResourceBar, meltGroup.RefreshAmount);
        WinMsg.UnregisterMsg(WinMsgType.RefreshResourceBar, sellGroup.RefreshAmount);
        WinMsg.UnregisterMsg(WinMsgType.RefreshResourceBar, breakGroup.RefreshAmount);
        WinMsg.UnregisterMsg(WinMsgType.RefreshResourceBar, breakGroup.RefreshDc);
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);

        base.OnPreClose();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // A pending DefaultOpen request takes priority over Sell, and autoRedirect is cleared
        // right after being read.
        curTab = autoRedirect != Recyle_Type.None?
        autoRedirect:Recyle_Type.Sell;
        autoRedirect = Recyle_Type.None;
        // Checks the matching tab toggle so the highlighted button agrees with curTab.
        SetTabViewType(curTab);

        RefrehsWnd();
        // The WearyIcon unlock step is marked finished on every open.
        PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.WearyIcon);
    }

    protected override void OnClose()
    {
        base.OnClose();
        DisableAllTab();
    }

    /// <summary>
    /// A requested tab whose unlock check fails returns without opening. Types with no case here
    /// pass straight through to the open.
    /// </summary>
    public void DefaultOpen(Recyle_Type _type)
    {
        switch (_type) {
        case Recyle_Type.Melt:
            if(!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.SoulRecovery, true)){
                return;
            }
            break;
        case Recyle_Type.Recast:
          if(!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.RebirthRecover, true)){
              return;
          }
          break;
        case Recyle_Type.Sell:
          if(!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.SellRecover, true)){
              return;
            }
          break;
        case Recyle_Type.Merge:
          if(!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.MergeRecover, true)){
              return;
            }
          break;
        case Recyle_Type.Break:
          if(!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BreakRecover, true)){
              return;
          }
          break;
        }
        autoRedirect = _type;
        // Opens this window together with the resource bar window.
        WindowManager.Instance.OpenAndRecordAllOpen<RecyleWindow>(instance,PlayerResourceBarWindow.instance);
    }

    /// <summary>
    /// Hides all groups first, so for the five known tabs exactly one content is visible. For
    /// recast, merge and break, entering the tab marks its unlock step finished while that tab's
    /// guide is not yet done.
    /// </summary>
    void RefrehsWnd()
    {
        DisableAllTab();
        switch (curTab)
        {
            case Recyle_Type.Melt:
                meltGroup.SetActive(true);
                WinMsg.SendMsg(WinMsgType.GuideCheck, UnlockType.SoulRecovery.ToString());
                break;
            case Recyle_Type.Recast:
                if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide(55))
                {
                    PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.RebirthRecover);
                }
                recastGroup.SetActive(true);
                WinMsg.SendMsg(WinMsgType.GuideCheck, UnlockType.RebirthRecover.ToString());
                break;
            case Recyle_Type.Sell:
                sellGroup.SetActive(true);
                WinMsg.SendMsg(WinMsgType.GuideCheck, UnlockType.SellRecover.ToString());
                break;
            case Recyle_Type.Merge:
                if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide(56))
                {
                    PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.MergeRecover);
                }
                mergeGroup.SetActive(true);
                WinMsg.SendMsg(WinMsgType.GuideCheck, UnlockType.MergeRecover.ToString());
                break;
            case Recyle_Type.Break:
                if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide(81))
                {
                    PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.BreakRecover);
                }
                breakGroup.SetActive(true);
                WinMsg.SendMsg(WinMsgType.GuideCheck, UnlockType.BreakRecover.ToString());
                break;
        }
        // Lock labels and tab buttons are refreshed on every tab change, so a tab unlocked
        // mid-session appears without reopening the window.
        CheckUnlock();
    }

    void DisableAllTab()
    {
        meltGroup.SetActive(false);
        recastGroup.SetActive(false);
        sellGroup.SetActive(false);
        mergeGroup.SetActive(false);
        breakGroup.SetActive(false);
    }

    void SetTabViewType(Recyle_Type _type)
    {
        autoRedirect = _type;
        switch (_type)
        {
            case Recyle_Type.Melt:
                btnTab_Melt.gameObject.GetComponent<UIToggle>().value = true;
                break;
            case Recyle_Type.Recast:
                btnTab_Recast.gameObject.GetComponent<UIToggle>().value = true;
                break;
            case Recyle_Type.Sell:
                btnTab_Sell.gameObject.GetComponent<UIToggle>().value = true;
                break;
            case Recyle_Type.Merge:
                btnTab_Merge.gameObject.GetComponent<UIToggle>().value = true;
                break;
            case Recyle_Type.Break:
                btnTab_Break.gameObject.GetComponent<UIToggle>().value = true;
                break;
        }
    }

    /// <summary>
    /// For each gated tab, the lock label shows the required level and is visible only while
    /// locked, and the tab button is visible only once unlocked. Sell is not checked here and keeps
    /// its button.
    /// </summary>
    void CheckUnlock()
    {
        var isUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.RebirthRecover, false);
        lockRebirth.text = GameMessage.GetLang("LevelOpenAfterLevelUp", RefUnlockFunction.GetUnlockData(UnlockType.RebirthRecover).UnlockLevel);
        lockRebirth.gameObject.SetActive(!isUnlock);
        btnTab_Recast.gameObject.SetActive(isUnlock);
        // Recast and merge also pulse a guide circle on their button until their guide is done.
        // Otherwise the effect is stopped, so it does not linger after the guide.
        if (isUnlock && !Singleton<GameGuideMgr>.Instance.AlreadyGuide(55))
        {
            UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", btnTab_Recast.gameObject, true);
        }
        else
        {
            UIWidgetEffect.StopEffect(btnTab_Recast.gameObject);
        }

        isUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.MergeRecover, false);
        lockMerge.text = GameMessage.GetLang("LevelOpenAfterLevelUp", RefUnlockFunction.GetUnlockData(UnlockType.MergeRecover).UnlockLevel);
        lockMerge.gameObject.SetActive(!isUnlock);
        btnTab_Merge.gameObject.SetActive(isUnlock);
        if (isUnlock && !Singleton<GameGuideMgr>.Instance.AlreadyGuide(56))
        {
            UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", btnTab_Merge.gameObject, true);
        }
        else
        {
            UIWidgetEffect.StopEffect(btnTab_Merge.gameObject);
        }

        isUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.SoulRecovery, false);
        lockMelt.text = GameMessage.GetLang("LevelOpenAfterLevelUp", RefUnlockFunction.GetUnlockData(UnlockType.SoulRecovery).UnlockLevel);
        lockMelt.gameObject.SetActive(!isUnlock);
        btnTab_Melt.gameObject.SetActive(isUnlock);

        isUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BreakRecover, false);
        lockBreak.text = GameMessage.GetLang("LevelOpenAfterLevelUp", RefUnlockFunction.GetUnlockData(UnlockType.BreakRecover).UnlockLevel);
        lockBreak.gameObject.SetActive(!isUnlock);
        btnTab_Break.gameObject.SetActive(isUnlock);
    }
}

/// <summary>
/// Base for tab contents: holds the content root, its rule button and the owning window, and
/// subclasses override the empty hooks.
/// </summary>
public class RecyleBaseGroup
{
    public GameObject parent;
    public UIButton btnRule;
    public BaseWindow baseWindow;

    public virtual void OnInitUI(RecyleWindow _window, GameObject _parent)
    {
        baseWindow = _window;
        parent = _parent;
        btnRule = _parent.GetChildControl<UIButton>("Btn_Rule");
        // Set replaces earlier handlers, so rule clicks go only to the OnOpenRuleWnd override.
        EventDelegate.Set(btnRule.onClick, OnOpenRuleWnd);
    }

    protected virtual void OnOpenRuleWnd()
    {

    }

    /// <summary>
    /// Toggles the whole content root; RecyleWindow calls this on every group each time the tab
    /// changes.
    /// </summary>
    public virtual void SetActive(bool _active)
    {
        parent.gameObject.SetActive(_active);
    }

    public virtual void Refresh() {
    }

    public virtual void Clear()
    {
    }

}
