using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A window of the game: its prefab placed under the UI root, its panels, and the hooks each window
/// fills in. WindowManager makes one of each window class on first use (OnInitCfg, then the prefab,
/// then OnInitUIControlLogic and OnResetEvent), so entry methods can fill labels before DoOpen.
/// </summary>
public abstract class BaseWindow
{
    /// <summary>The window's copy of its prefab, under the UI root; active while the window is open.</summary>
    public GameObject uiPrefab;
    /// <summary>The panel on the prefab's root; it takes the window's Depth.</summary>
    public UIPanel uiPanel;
    /// <summary>The window's inner panels (scroll views …); they take the depths above Depth, in order.</summary>
    public List<UIPanel> subUIPanels = new List<UIPanel>();
    /// <summary>The component on the prefab's root: its open tweens, and what coroutines run on.</summary>
    public UIWindow uiWindow;
    /// <summary>The depth of the window's panel, given when it opens above the windows open before.</summary>
    public int Depth;
    public bool hasOpen;
    /// <summary>Run after each opening (after OnOpen) and after each closing (after OnClose).</summary>
    public List<EventDelegate> OnOpenCallBack = new List<EventDelegate>();
    public List<EventDelegate> OnCloseCallBack = new List<EventDelegate>();

    /// <summary>Set in OnInitCfg: the window is destroyed on close and made anew on its next use.</summary>
    protected bool destroy;
    /// <summary>Set in OnInitCfg: false keeps the open window out of the screen history of WindowManager.</summary>
    protected bool recordOpen = true;
    /// <summary>Set in OnInitCfg: false keeps the window open when another screen replaces the open ones.</summary>
    protected bool recordClose = true;
    /// <summary>Set in OnInitCfg: the prefab comes with the program rather than a download (all do here).</summary>
    protected bool fromLocal;

    internal bool RecordOpen { get { return recordOpen; } }

    internal bool RecordClose { get { return recordClose; } }

    /// <summary>Loads the prefab (UI/ClassName), places a copy under the UI root, hidden, and binds it.</summary>
    internal void Create(GameObject uiRoot)
    {
        OnInitCfg();
        string name = GetType().Name;
        GameObject prefab = Resources.Load<GameObject>("UI/" + name);
        uiPrefab = NGUITools.AddChild(uiRoot, prefab);
        uiPrefab.name = name;
        uiPrefab.SetActive(false);
        uiPanel = uiPrefab.GetComponent<UIPanel>();
        uiWindow = uiPrefab.GetComponent<UIWindow>();
        uiWindow.tweenAlpha = uiPrefab.GetComponent<TweenAlpha>();
        uiWindow.tweenScale = uiPrefab.GetComponent<TweenScale>();
        OnInitUIControlLogic();
        OnResetEvent();
    }

    public void DoOpen()
    {
        if (hasOpen)
        {
            // Opened again with new data: bring it to the top and show the data.
            WindowManager.Instance.Opened(this);
            OnOpen();
            EventDelegate.Execute(OnOpenCallBack);
            return;
        }
        hasOpen = true;
        uiPrefab.SetActive(true);
        WindowManager.Instance.Opened(this);
        uiWindow.PlayOpen();
        OnPreOpen();
        OnOpen();
        EventDelegate.Execute(OnOpenCallBack);
        WinMsg.SendMsg(WinMsgType.WindowOpened, this);
        WinMsg.SendMsg(WinMsgType.REFRESH_GUIDE, this, GetType().Name);
    }

    public void DoClose()
    {
        if (!hasOpen)
            return;
        hasOpen = false;
        OnPreClose();
        uiPrefab.SetActive(false);
        WindowManager.Instance.Closed(this);
        OnClose();
        EventDelegate.Execute(OnCloseCallBack);
        WinMsg.SendMsg(WinMsgType.WindowClosed, this);
        WinMsg.SendMsg(WinMsgType.WINDOW_AFTER_CLOSE, this);
        if (destroy)
        {
            WindowManager.Instance.Forget(this);
            Object.Destroy(uiPrefab);
        }
    }

    /// <summary>The back button: a screen goes back to the windows open before it, a popup closes.</summary>
    public virtual void OnReturn()
    {
        if (!WindowManager.Instance.ReturnFrom(this))
            DoClose();
    }

    protected virtual void OnInitCfg() { }

    protected virtual void OnInitUIControlLogic() { }

    protected virtual void OnResetEvent() { }

    protected virtual void OnPreOpen() { }

    protected virtual void OnOpen() { }

    protected virtual void OnPreClose() { }

    protected virtual void OnClose() { }
}
