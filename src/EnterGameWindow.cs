/*
 * Drives the loading screen shown before login. It has version labels at the top, and a progress
 * bar, status labels and rotating tips at the bottom. Progress arrives as WinMsg messages carrying
 * current count, total count and a fraction. Each handler picks a display mode (checking, loading,
 * local loading or downloading) and then writes the text and bar value through SetContent. Message
 * and network handlers are registered in OnPreOpen and removed in OnPreClose, so updates reach the
 * window only while it is open. A one-second timer started by the loading modes rotates tips until
 * ShowLogin stops it and hides the progress group.
 */
using System.Collections.Generic;
using CrystalNetClient;
using UnityEngine;

public class EnterGameWindow : BaseWindowWrapper<EnterGameWindow>
{
    //顶下载
    private UILabelEx localVersion;
    private UILabelEx remoteVersion;
    //Refdata客户端表格
    private UILabelEx refdataVersion;
    /// <summary>
    /// These prefixes are joined with the version values in both OnOpen and OnGetClientVersion, so
    /// the two keep the same label format.
    /// </summary>
    private const string strLocalVersion = "V:";		//本地客户端资源版本号
    private const string strRemoteVersion = "VN:";	    //服务器端资源最新版本号
    private const string strRefdataVersion = "VD:";		//本地客户端表格版本号

    //底加载
    private UIPanel loadingPanel;
    private UISliderEx slider;
    private UILabelEx content;
    private UILabelEx checking;     //检查资源
    private UILabelEx loading;      //正在加载
    private GameObject thumb;

    private UILabelEx speed;

    private UILabelEx tips;

    private GameObject processGroup;
    public UIButton login;

    /// <summary>
    /// OnUpdateLoadingText picks a new tip only when updateCount is a multiple of this, so on the
    /// one-second timer the tip changes on every second tick.
    /// </summary>
    private const int UPDATE_TEXT_TIME = 2;     //每N变一次文本
    private int updateCount = 0;
    /// <summary>
    /// Time.time after which Action_ProcessDownLoad may pick a new download tip; 0 means no tip has
    /// been picked yet.
    /// </summary>
    private float tipEndTime = 0;

    protected override void OnInitCfg()
    {
        base.OnInitCfg();
		recordOpen = false;
		recordClose = false;
        fromLocal = true;
        destroy = true;
    }

    //UI初始化
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        //加载时候的进度
        localVersion = uiPrefab.GetChildControl<UILabelEx>("Group_ProcessInfo/Lbl_VersionLocal");
        remoteVersion = uiPrefab.GetChildControl<UILabelEx>("Group_ProcessInfo/Lbl_VersionRemote");
        refdataVersion = uiPrefab.GetChildControl<UILabelEx>("Group_ProcessInfo/Lbl_VersionRefdata");

        // The loading panel, speed, bar, status and version labels all sit under this group, so
        // hiding it in ShowLogin hides every one of them at once.
        processGroup=uiPrefab.GetChildControl<Transform>("Group_ProcessInfo").gameObject;
        loadingPanel = processGroup.GetComponent<UIPanel>();
        speed = processGroup.GetChildControl<UILabelEx>("Lbl_Speed");
        slider = processGroup.GetChildControl<UISliderEx>("UIPrg_LoadingProgress");
        // Bar and status labels start reset or hidden; each Show method turns on only the ones its
        // mode needs.
        slider.value = 0f;
        content = processGroup.GetChildControl<UILabelEx>("UIPrg_LoadingProgress/Lbl_Content");

        checking = processGroup.GetChildControl<UILabelEx>("Lbl_Testing");
        checking.SetActive(false);
        loading = processGroup.GetChildControl<UILabelEx>("Lbl_Loading");
        loading.SetActive(false);
        thumb = processGroup.GetChildControl<Transform>("UIPrg_LoadingProgress/Thumb").gameObject;

        tips = processGroup.GetChildControl<UILabelEx>("Lbl_Tips");
        tips.SetActive(false);
        subUIPanels.Add(loadingPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        //进游戏就获得
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)NetMessageClass.ksMsgC2SAndS2C, (ushort)ksMsgID.msgGetClientVersion_C2S_Nty, OnGetClientVersion, false);

        // Every message registered here has a matching UnregisterMsg in OnPreClose; adding one
        // means adding both.
        WinMsg.RegisterMsg(WinMsgType.ProcessLoad_AB, Action_ProcessLoad_AB);       //AB包下载
        WinMsg.RegisterMsg(WinMsgType.ProcessLoad_Local, Action_ProcessLoad_Local); //本地加载
        WinMsg.RegisterMsg(WinMsgType.ProcessDownLoad, Action_ProcessDownLoad);     // 下载
        WinMsg.RegisterMsg(WinMsgType.UpdateLoadingTip, UpdateLoadingTip); //切换加载提示
        WinMsg.RegisterMsg(WinMsgType.ProcessLoad_Refdata, Action_ProcessLoad_Refdata);     //Refdata下载进度
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        //加载时候的进度
        localVersion.text = strLocalVersion + Singleton<ClientVersionMgr>.Instance.localVersion;
        remoteVersion.text = strRemoteVersion + Singleton<ClientVersionMgr>.Instance.remoteVersion;
        refdataVersion.text = strRefdataVersion + LocalAssetMgr.version_refdata;
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)NetMessageClass.ksMsgC2SAndS2C, (ushort)ksMsgID.msgGetClientVersion_C2S_Nty, OnGetClientVersion);

        WinMsg.UnregisterMsg(WinMsgType.ProcessLoad_AB, Action_ProcessLoad_AB);
        WinMsg.UnregisterMsg(WinMsgType.ProcessLoad_Local, Action_ProcessLoad_Local);
        WinMsg.UnregisterMsg(WinMsgType.ProcessDownLoad, Action_ProcessDownLoad);
        WinMsg.UnregisterMsg(WinMsgType.UpdateLoadingTip, UpdateLoadingTip);
        WinMsg.UnregisterMsg(WinMsgType.ProcessLoad_Refdata, Action_ProcessLoad_Refdata);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// 显示检查
    /// </summary>
    public void ShowChecking()
    {
        if (speed != null)
        {
            speed.SetActive(false);
        }
        tips.SetActive(false);
        loading.SetActive(false);
        checking.SetActive(true);
        checking.text = GameMessage.GetLang("CheckRes");
        // Checking mode hides the bar entirely; SetContent or ShowLoading turns it back on.
        slider.gameObject.SetActive(false);
        DoOpen();
    }

    /// <summary>
    /// 加载提示
    /// </summary>
    public void UpdateLoadingTip(object[] _objs)
    {
        // Starts the same effect as ShowLogin and only resets the status text; the tip timer keeps
        // running.
        UIWidgetEffect.BeginEffect(this, "UI_Loadinginterface", uiPrefab, true);
        loading.text = GameMessage.GetLang("LoadingRes");
    }

    /// <summary>
    /// 正在加载
    /// </summary> 
    private void ShowLoading()
    {
        tips.SetActive(false);
        slider.gameObject.SetActive(true);
        if (checking.gameObject.activeSelf)
        {
            checking.SetActive(false);
        }
        //第一次启动游戏
        if (!loading.gameObject.activeSelf)
        {
            loading.SetActive(true);
            //游戏Tips刷新
            OnUpdateLoadingText();
            OnTimeMsg.RegisterMsg(OnTimeMsgType.ONE_SECOND, OnUpdateLoadingText);
            UIWidgetEffect.BeginEffect(this, "UI_loading", thumb, true);
            loading.text = GameMessage.GetLang("LoadingRes");
        }
        DoOpen();
    }

    /// <summary>
    /// 显示本地加载状态
    /// </summary>
    private void ShowLocalLoading()
    {
        tips.SetActive(false);
        slider.gameObject.SetActive(true);
        if (checking.gameObject.activeSelf)
        {
            checking.SetActive(false);
        }
        //第一次启动游戏
        if (!loading.gameObject.activeSelf)
        {
            loading.SetActive(true);
            //游戏Tips刷新
            OnUpdateLoadingText();
            OnTimeMsg.RegisterMsg(OnTimeMsgType.ONE_SECOND, OnUpdateLoadingText);
            UIWidgetEffect.BeginEffect(this, "UI_loading", thumb, true);
            loading.text = GameMessage.GetLang("FirstLoadingRes");
        }
        DoOpen();
    }

    /// <summary>
    /// 更新加载界面文本
    /// </summary>
    private void OnUpdateLoadingText(object[] _objs = null)
    {
        // Example: counts 0, 2 and 4 pick a tip, while 1 and 3 only increment; a null from
        // RandomTips leaves the current text.
        if (updateCount % UPDATE_TEXT_TIME == 0)
        {
            RefRandomLoadingTips popup = RefRandomLoadingTips.RandomTips();
            if (popup != null)
            {
                loading.text = GameMessage.GetLang(popup.GetTips());
            }
        }
        updateCount++;
    }

    #region 收到HTTP通知改变进度条内容

    /// <summary>
    /// 确认下载资源
    /// </summary>  
    public void Action_ConfirmDownload(int priority, EventDelegate.Callback onConfirm)
    {

        // Returns without calling onConfirm when there is no window manager, so the caller's
        // continuation does not run in that case.
        if (null == WindowManager.Instance)
        {
            return;
        }

        // An empty list skips the prompt and continues at once through onConfirm in the else
        // branch.
        List<RefAssetVersion> list = PluginSingleton<RefAssetVersionMgr>.Instance.FilterToPriority(priority);
        if (list.Count > 0)
        {
            ShowDownloading();
            string msg = GameMessage.GetLang("$update");

            int totalKb = 0;
            // Sizes are in KB. Delayed entries are listed but not counted, so a list of only
            // delayed entries still prompts with 0.00MB. Example: 1536 + 512 KB gives 2048 /
            // 1024.0 = "2.00MB", inserted into the "$update" text.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].DelayDown)
                {
                    continue;//延时下载的资源大小不计入
                }
                totalKb += list[i].Size;
            }
            string totalMb = string.Format("{0:0.00}MB", totalKb / 1024.0d);
            Debug.Log("totalKb: " + totalKb);
            // The prompt's confirm action carries onConfirm, so the flow continues only after the
            // player accepts.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(string.Format(msg, totalMb), string.Empty, "$confirm", null, onConfirm, false);
        }
        else
        {
            onConfirm();
        }
    }

    /// <summary>
    /// Each control is null-checked on its own. The slider is forced visible on every call, and
    /// speed defaults to an empty string, which clears any count text left over from downloading.
    /// </summary>
    public void SetContent(string _text, float _progress, string _speed = "")
    {
        if (content != null)
        {
            content.text = _text;
        }
        if (slider != null)
        {
            slider.gameObject.SetActive(true);
            slider.value = _progress;
        }
        if (speed != null)
        {
            speed.text = _speed;
        }
    }

    /// <summary>
    /// 收到通知 刷新进度条
    /// </summary>
    public void Action_ProcessLoad(int curCnt, int totalCnt, float process)
    {
        if (null == WindowManager.Instance)
        {
            return;
        }
        ShowLoading();
        // process is a 0–1 fraction: 0.374 becomes "37%" with {0:F0}.
        SetContent(string.Format("{0:F0}%", process * 100), process);
    }


    /// <summary>
    /// 收到本地通知 刷新进度条
    /// </summary>
    public void Action_ProcessLoadLocal(int curCnt, int totalCnt, float process)
    {
        if (null == WindowManager.Instance)
        {
            return;
        }
        ShowLocalLoading();
        // The LocalLoad text receives the percentage as a number, so its own format string decides
        // the rounding.
        SetContent(string.Format(GameMessage.GetLang("LocalLoad"), process * 100), process);
    }
    /// <summary>
    /// 收到消息 刷新进度条
    /// </summary> 
    public void Action_ProcessLoad_Local(object[] _objs)
    {
        int curCount = (int)_objs[0];
        int mCount = (int)_objs[1];
        float mProgress = (float)_objs[2];
        Action_ProcessLoadLocal(curCount, mCount, mProgress);
    }

    /// <summary>
    /// 收到消息 刷新进度条
    /// </summary>   
    public void Action_ProcessLoad_AB(object[] _objs)
    {
        // The objects must be boxed exactly as int, int, float in that order; an unboxing cast to
        // any other type throws InvalidCastException.
        int curCount = (int)_objs[0];
        int mCount = (int)_objs[1];
        float mProgress = (float)_objs[2];
        // When not on first load, AB progress fills 0–0.5 and Refdata fills 0.5–1 (Refdata 0.4
        // gives 0.5 + 0.2 = 0.7, shown as 70%). On first load AB progress is multiplied by 0 and
        // Refdata uses the full 0–1 range.
        if (DownLoadTask.IsFirstLoad)
        {
            Action_ProcessLoad(curCount, mCount, 0 * mProgress);
        }
        else
        {
            Action_ProcessLoad(curCount, mCount, 0.5f * mProgress);
        }
    }

    /// <summary>
    /// 收到消息 刷新进度条
    /// </summary>   
    public void Action_ProcessLoad_Refdata(object[] _objs)
    {
        int curCount = (int)_objs[0];
        int mCount = (int)_objs[1];
        float mProgress = (float)_objs[2];
        if (DownLoadTask.IsFirstLoad)
        {
            Action_ProcessLoad(curCount, mCount, 1f * mProgress);
        }
        else
        {
            Action_ProcessLoad(curCount, mCount, 0.5f + 0.5f * mProgress);
        }
    }

    #endregion

    /// <summary>
    /// 显示下载状态
    /// </summary>
    private void ShowDownloading(bool showTips = false)
    {
        // Downloading mode hides the checking and loading labels but leaves the tip timer
        // registered; only ShowLogin unregisters it.
        if (checking.gameObject.activeSelf)
        {
            checking.SetActive(false);
        }

        if (loading.gameObject.activeSelf)
        {
            loading.SetActive(false);
        }

        if (speed != null && !speed.gameObject.activeSelf)
        {
            speed.SetActive(true);
        }

        if (showTips)
        {
            if (!tips.gameObject.activeSelf)
            {
                tips.SetActive(true);
            }
        }
        DoOpen();
    }
    

    /// <summary>
    /// 收到消息 刷新进度条
    /// </summary>
    public void Action_ProcessDownLoad(object[] _objs)
    {
        int curCount = (int)_objs[0];
        int mCount = (int)_objs[1];
        float mProgress = (float)_objs[2];

        ShowDownloading(true);
        // curCount is zero-based, so the counter shows curCount + 1. For example, curCount 4 of
        // mCount 10 gives "(5/10)", and progress 0.25 gives the Downloading text followed by
        // "(25%)".
        SetContent(string.Format("{0}({1:F0}%)", GameMessage.GetLang("Downloading"), mProgress * 100f), mProgress, string.Format("({0}/{1})", curCount + 1, mCount));
        //文本更新
        if (tipEndTime == 0 || Time.time >= tipEndTime)
        {
            tipEndTime = Time.time + 10;
            RefDownloadTip popup = RefDownloadTip.RandomTips();
            if (popup != null)
            {
                tips.text = popup.Tip;
            }
            // Both statistics reports sit inside the tip refresh. One is sent only when the first
            // file's message (curCount 0) or the last file's (curCount + 1 == mCount) also falls
            // on a refresh; with a single file, both go out on the same call.
            if (curCount == 0)
            {
                string deviceid = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
                string u_3rd = PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformChargeName();
                string downloadInfo = "1;" + deviceid + ";" + u_3rd;
                PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(downloadInfo);
            }
            if (curCount + 1 == mCount)
            {
                string deviceid = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
                string u_3rd = PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformChargeName();
                string downloadInfo = "2;" + deviceid + ";" + u_3rd;
                PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(downloadInfo);
            }
        }
        
    }

    public void ShowLogin()
    {
        // Ends the loading phase: it stops the tip timer registered by the loading modes, hides
        // the whole progress group and stops the thumb effect.
        UIWidgetEffect.BeginEffect(this, "UI_Loadinginterface", uiPrefab, true);
        tips.SetActive(false);
        checking.SetActive(false);
        loading.SetActive(false);
        OnTimeMsg.UnregisterMsg(OnTimeMsgType.ONE_SECOND, OnUpdateLoadingText);
        processGroup.SetActive(false);
        UIWidgetEffect.StopEffect(thumb);
        DoOpen();
    }

    /// <summary>
    /// The packet is not read; the labels take the current values from ClientVersionMgr and
    /// LocalAssetMgr, as in OnOpen.
    /// </summary>
    private void OnGetClientVersion(NetworkPacket _msg)
    {
        localVersion.text = strLocalVersion + Singleton<ClientVersionMgr>.Instance.localVersion;
        remoteVersion.text = strRemoteVersion + Singleton<ClientVersionMgr>.Instance.remoteVersion;
        refdataVersion.text = strRefdataVersion + LocalAssetMgr.version_refdata;
    }
}
