using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The windows: makes each window class's one instance under the UI root, keeps the open ones in
/// order (each opens above the last), and keeps the screen history. A screen is the set of windows
/// opened together by OpenAndRecordAllOpen&lt;T&gt;; it replaces the windows open before it, which the
/// history records so that its back button (OnReturn) or OpenRecordAndCloseAll&lt;T&gt; brings them back.
/// </summary>
public class WindowManager : MonoBehaviour
{
    /// <summary>One step of the screen history: the screen opened and the windows it replaced.</summary>
    public class OpenRecord
    {
        public Type screen;
        public List<BaseWindow> opened;
        public List<BaseWindow> replaced;
    }

    const int DepthStep = 20;

    static WindowManager manager;

    /// <summary>The UI root: every window's prefab is placed under it.</summary>
    public static GameObject uiRoot;

    /// <summary>Run every frame, for the windows' clocks and count-downs.</summary>
    public List<EventDelegate> onUpdate = new List<EventDelegate>();
    /// <summary>The screen history, oldest first.</summary>
    public List<OpenRecord> recordOpenList = new List<OpenRecord>();

    readonly Dictionary<Type, BaseWindow> windows = new Dictionary<Type, BaseWindow>();
    readonly List<BaseWindow> openList = new List<BaseWindow>();
    // The windows of screens opened this frame, shown at its end.
    readonly List<BaseWindow> toOpen = new List<BaseWindow>();

    /// <summary>Made with the UI root on first use, kept across scene loads.</summary>
    public static WindowManager Instance
    {
        get
        {
            if (manager == null)
            {
                uiRoot = new GameObject("UI Root");
                uiRoot.AddComponent<UIRoot>();
                // The UI root's camera, on the NGUI layer (NGUITools.FindCameraForLayer).
                GameObject uiCamera = new GameObject("Camera");
                uiCamera.layer = Layer.NGUILayer;
                uiCamera.AddComponent<Camera>();
                uiCamera.AddComponent<UICamera>();
                uiCamera.transform.parent = uiRoot.transform;
                DontDestroyOnLoad(uiRoot);
                // The UI scene's shared object that reward flights move (GameObject.Find("FlyEffect")).
                DontDestroyOnLoad(new GameObject("FlyEffect"));
                manager = uiRoot.AddComponent<WindowManager>();
            }
            return manager;
        }
    }

    void Awake()
    {
        WinMsg.RegisterMsg(WinMsgType.UI_OPEN_WINDOW, OnOpenByName);
        WinMsg.RegisterMsg(WinMsgType.OpenWaiting, OnOpenByName);
        WinMsg.RegisterMsg(WinMsgType.UI_CLOSE_WINDOW, OnCloseByName);
        WinMsg.RegisterMsg(WinMsgType.CloseWaiting, OnCloseByName);
        WinMsg.RegisterMsg(WinMsgType.COMMON_TOP_SHOW_REWARD, OnShowReward);
    }

    void Update()
    {
        EventDelegate.Execute(onUpdate);
    }

    /// <summary>A screen shows at the end of the frame it was opened in: after the rest of the call
    /// that opened it (a fight's begin opens its screen, then sends what builds its dungeon). When
    /// that call started loading a stage, it shows as the loading
    /// screen closes, with the fight it opened.</summary>
    void LateUpdate()
    {
        BaseWindow[] due = toOpen.ToArray();
        toOpen.Clear();
        foreach (BaseWindow window in due)
        {
            if (BaseWindowWrapper<LoadingWindow>.instance.hasOpen)
                EventDelegate.Add(BaseWindowWrapper<LoadingWindow>.instance.OnPreCloseCallBack, window.DoOpen, true);
            else
                window.DoOpen();
        }
    }

    /// <summary>The window of that class (the class name, e.g. "ActivityCrystalDraw"), made on first use.</summary>
    public BaseWindow GetWindow(string className)
    {
        Type type = Type.GetType(className);
        return type != null && typeof(BaseWindow).IsAssignableFrom(type) && !type.IsAbstract ? GetWindow(type) : null;
    }

    internal BaseWindow GetWindow(Type type)
    {
        BaseWindow window;
        if (!windows.TryGetValue(type, out window))
        {
            window = (BaseWindow)Activator.CreateInstance(type);
            windows[type] = window;
            window.Create(uiRoot);
        }
        return window;
    }

    /// <summary>Opens the screen of T: the windows given (T's alone when none), replacing those open now
    /// (they show at the end of the frame: LateUpdate).</summary>
    public void OpenAndRecordAllOpen<T>(params BaseWindow[] screen) where T : BaseWindowWrapper<T>
    {
        List<BaseWindow> opened = screen.Length > 0 ? new List<BaseWindow>(screen) : new List<BaseWindow> { BaseWindowWrapper<T>.instance };
        OpenRecord record = new OpenRecord { screen = typeof(T), opened = opened, replaced = new List<BaseWindow>() };
        foreach (BaseWindow window in openList)
            if (window.RecordOpen)
                record.replaced.Add(window);
        recordOpenList.Add(record);
        CloseAllBut(opened);
        toOpen.AddRange(opened);
    }

    /// <summary>Goes back to the windows that the latest opening of T's screen replaced (a fight
    /// screen returns to where the fight was chosen), closing those open now; the history steps
    /// from T's on are dropped. With no such step, only closes the open windows.</summary>
    public void OpenRecordAndCloseAll<T>() where T : BaseWindowWrapper<T>
    {
        int index = recordOpenList.FindLastIndex(r => r.screen == typeof(T));
        if (index < 0)
            CloseAllBut(new List<BaseWindow>());
        else
            GoBackTo(index);
    }

    /// <summary>Closes every open window and drops the screen history (a return to the login stage).</summary>
    public void CloseAll()
    {
        recordOpenList.Clear();
        CloseAllBut(new List<BaseWindow>());
    }

    /// <summary>The back button of a window of the latest screen: the windows it replaced come back.</summary>
    internal bool ReturnFrom(BaseWindow window)
    {
        int index = recordOpenList.Count - 1;
        if (index < 0 || !recordOpenList[index].opened.Contains(window))
            return false;
        GoBackTo(index);
        return true;
    }

    void GoBackTo(int index)
    {
        List<BaseWindow> back = recordOpenList[index].replaced;
        recordOpenList.RemoveRange(index, recordOpenList.Count - index);
        CloseAllBut(back);
        foreach (BaseWindow window in back)
            window.DoOpen();
    }

    void CloseAllBut(List<BaseWindow> keep)
    {
        toOpen.RemoveAll(window => !keep.Contains(window));
        foreach (BaseWindow window in openList.ToArray())
            if (window.RecordClose && !keep.Contains(window))
                window.DoClose();
    }

    /// <summary>Puts the window on top of the open ones and gives its panels their depths.</summary>
    internal void Opened(BaseWindow window)
    {
        openList.Remove(window);
        int depth = DepthStep;
        foreach (BaseWindow open in openList)
            depth = Math.Max(depth, open.Depth + DepthStep);
        openList.Add(window);
        window.Depth = depth;
        window.uiPanel.depth = depth;
        window.uiPanel.sortingOrder = depth;
        for (int i = 0; i < window.subUIPanels.Count; i++)
        {
            if (window.subUIPanels[i] == null)
                continue;
            window.subUIPanels[i].depth = depth + i + 1;
            window.subUIPanels[i].sortingOrder = depth + i + 1;
        }
    }

    internal void Closed(BaseWindow window)
    {
        openList.Remove(window);
    }

    /// <summary>Drops a window destroyed on close: the next use makes it anew.</summary>
    internal void Forget(BaseWindow window)
    {
        windows.Remove(window.GetType());
        foreach (OpenRecord record in recordOpenList)
        {
            record.opened.Remove(window);
            record.replaced.Remove(window);
        }
    }

    void OnOpenByName(params object[] _objs)
    {
        BaseWindow window = GetWindow((string)_objs[0]);
        if (window != null)
            window.DoOpen();
    }

    /// <summary>Rewards shown over the screen (COMMON_TOP_SHOW_REWARD: the list of RewardStruct).</summary>
    void OnShowReward(params object[] _objs)
    {
        BaseWindowWrapper<GetRewardWindow>.instance.SetData((List<RewardStruct>)_objs[0]);
        BaseWindowWrapper<GetRewardWindow>.instance.DoOpen();
    }

    void OnCloseByName(params object[] _objs)
    {
        BaseWindow window = GetWindow((string)_objs[0]);
        if (window != null)
            window.DoClose();
    }
}
