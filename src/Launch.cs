/*
 * Boots the client as one persistent MonoBehaviour. Awake keeps the first instance, creates the
 * center and game sessions, sets up screen, engine and notifications, and starts the one-second
 * tick and the heartbeat timers. Start then runs the Init coroutine, which waits for the engine,
 * the data bundle and reference data before initializing Game, waits out any SDK update and loads
 * the first stage. Each frame Update drives reconnection, session message dispatch and the back
 * key. The one-second tick rolls up into minute, hour and day messages. On quit it logs out and
 * posts collected exception text to the zone's error URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//游戏的初始化
public class Launch : UnityEngine.MonoBehaviour
{
	public bool unitTest = false;

    /// <summary>
    /// Set by the first Awake; Coroutine and IsUnitTest read it, and Coroutine needs it to be
    /// non-null.
    /// </summary>
    public static Launch inst = null;
	public GameStage firstStage = GameStage.LoginScreen;
	
	/// <summary>
	/// Callbacks that run when Escape is released while no shade is shown and no guide group is
	/// active.
	/// </summary>
	public static List<EventDelegate> OnClickReturn = new List<EventDelegate>();
	/// <summary>
	/// Latched true after the first Android back press leaves the guild line-up queue, so OnLeave
	/// is sent once per run.
	/// </summary>
	private bool isKrGuildWarQueueSend = false;
	
    /// <summary>
    /// Static hook invoked every second by UpdateTimerInSecond, before Session.TimerInSecond.
    /// </summary>
    public static EventDelegate.Callback TimerInSecond;
    /// <summary>
    /// Clock counters seeded from server time by InitUpdateTimer; the tick advances them to decide
    /// when the minute, hour and day messages fire.
    /// </summary>
    private int timerBaseSecond = 0;
    private int timerBaseMinute = 0;
    private int timerBaseHour = 0;

    /// <summary>
    /// Becomes true once Game.Init has run inside the Init coroutine.
    /// </summary>
    public static bool isInited = false;
    private bool needPlayCG = false;

    public static Session MJSession
    {
        get { return Session.MJSession; }
        set { Session.MJSession = value; }
    }

    public static Session session
    {
        get { return Session.session; }
        set { Session.session = value; }
    }

    #region MonoBehaviour
    protected void Awake()
    {
        // Any later Launch destroys its own GameObject and returns, so only the first instance
        // runs setup.
        if (null != inst)
        {
            UnityEngineExtends.DestroyImmediate(this.gameObject);
            Debug.LogWarning(CommTime.GetNowTimeString() + " Launch Already Awaked !!! ");
            return;
        }
        inst = this;

        // CoDelegator and the downloader live on this object, so DontDestroyOnLoad below keeps
        // them across scene loads.
        CoDelegator.Instance = NGUITools.AddMissingComponent<CoDelegator>(this.gameObject);

        WWWDownloadUtilty.Instance = NGUITools.AddMissingComponent<WWWDownloadUtilty>(this.gameObject);
        WWWDownloadUtilty.Instance.Init();
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);

        if (!LocalSave.GetBool("AlreadyPlayCG"))
        {
            LocalSave.SetBool("AlreadyPlayCG", true);
        }
        
        // The center session carries CenterHeartbeat and the game session carries GameHeartbeat.
        MJSession = new Session(false, "Center_Session");
		session = new Session (true, "Game_Session");
		
        Debug.LogWarning(CommTime.GetNowTimeString() + " Launch Awake Begin ......");

        // 界面同步等操作
        UICameraAdjustor.CalcResolution();

        QualitySetting.SetFrameRate(QualitySetting.Fix_Frame);
        CamUtilty.AdjustScreen();
        Singleton<EngineLaunch>.Instance.Init();

        //empty notification
        PluginSingleton<CrystalNotify>.Instance.ClearNotification();

        // SDK config requests are sent only in regions of the block access type.
        if(PluginSingleton<ThirdPlatformMgr>.Instance.IsCurrentRegion(ThirdPlatformAccessType.THIRD_ACCESS_BLOCK))
        {
            //request sdk Config
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("28");  
            
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("30"); 
        }

        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Starts the one-second tick at once; it drives TimerInSecond, Session.TimerInSecond and
        // the time messages.
        InvokeRepeating("UpdateTimerInSecond", 0.0f, 1.0f);


        // Heartbeats repeat every 300 seconds for the center session and every 180 seconds for the
        // game session.
        TimerCallBack.StartTimer("CenterHeartbeat", 5 * 60, true, true, CenterHeartbeat);
        TimerCallBack.StartTimer("GameHeartbeat",  3 * 60, true, true, GameHeartbeat);

        Debug.LogWarning(CommTime.GetNowTimeString() + " Launch Awake End !!!");


    }

    void Start()
    {
        TryPlayCG();
        Coroutine(Init());
    }

    private void TryPlayCG()
    {
        if (needPlayCG)
        {
            PlayCG();
        }
    }
    public static void PlayCG()
    {
        // Plays cg.mp4 full screen on a black background, and any input cancels it.
        if (SupportCG() == true)
        {
            Handheld.PlayFullScreenMovie("cg.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
    }

    /// <summary>
    /// True only in regions of the block access type.
    /// </summary>
    public static bool SupportCG()
    {
        if (!PluginSingleton<ThirdPlatformMgr>.Instance.IsCurrentRegion(ThirdPlatformAccessType.THIRD_ACCESS_BLOCK))
        {
            return false;
        }

        return true;
    }

    public void InitUpdateTimer()
    {
        // Seeds the tick counters from the server time so that minute, hour and day messages fall
        // on the server clock's boundaries; until this is called they count from launch.
        DateTime timer = TimeUtil.FromUTCByTimeZone(PluginSingleton<VersionMgr>.Instance.serverTime);
        timerBaseSecond = timer.Second;
        timerBaseMinute = timer.Minute;
        timerBaseHour = timer.Hour;
    }

    private void UpdateTimerInSecond()
    {
        if (TimerInSecond != null)
        {
            TimerInSecond();
        }

        if (Session.TimerInSecond != null)
        {
            Session.TimerInSecond();
        }
        OnTimeMsg.SendMsg(OnTimeMsgType.ONE_SECOND, OnTimeMsgType.ONE_SECOND);

        // Rollover example: at 23:59:59 the next tick sends ONE_MINUTE, ONE_HOUR and ONE_DAY in
        // that order and resets all three counters to zero.
        timerBaseSecond += 1;

        if (timerBaseSecond == 60)
        {
            timerBaseSecond = 0;
            OnTimeMsg.SendMsg(OnTimeMsgType.ONE_MINUTE, OnTimeMsgType.ONE_MINUTE);

            timerBaseMinute += 1;

            if (timerBaseMinute == 60)
            {
                timerBaseMinute = 0;
                OnTimeMsg.SendMsg(OnTimeMsgType.ONE_HOUR, OnTimeMsgType.ONE_HOUR);

                timerBaseHour += 1;

                if (timerBaseHour == 24)
                {
                    timerBaseHour = 0;
                    OnTimeMsg.SendMsg(OnTimeMsgType.ONE_DAY, OnTimeMsgType.ONE_DAY);
                }
            }
        }
    }

    private IEnumerator Init()
    {
        Debug.LogWarning(CommTime.GetNowTimeString() + " Launch Start Begin ......");
		// Polls each frame until EngineLaunch reports it is ready.
		while (!Singleton<EngineLaunch>.Instance.IsInitedOk)
            yield return null;
        Debug.LogWarning(CommTime.GetNowTimeString() + " EngineLaunch ok, Init Logic");


        // 等待搬出的资源包下载完成
        yield return CoDelegator.Coroutine(PluginSingleton<DownloadMgr>.Instance.WaitPrority((int)BuildInAssetBundle.Packages.data));
        yield return null;

        // Reference data loads only after the engine and the data bundle downloads are ready, and
        // Game.Init only after it finishes.
        Debug.LogWarning(CommTime.GetNowTimeString() + " RefDataMgr Init Start");
        yield return Coroutine(PluginSingleton<RefDataMgr>.Instance.Init());
        Debug.LogWarning(CommTime.GetNowTimeString() + " RefDataMgr Init End");

        Singleton<Game>.Instance.Init();
        isInited = true;

        Debug.LogWarning(CommTime.GetNowTimeString() + " Launch Start End !!!");

        // A result of 1 from processSDKVersionUpdate sets checkSDKUpdate, and the loop below holds
        // startup until that static flag is cleared elsewhere.
        ThirdPlatformMgr.checkSDKUpdate = PluginSingleton<ThirdPlatformMgr>.Instance.processSDKVersionUpdate() == 1 ? true : false;


        while (ThirdPlatformMgr.checkSDKUpdate)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);
		EnterDefaultStage();

        // Shows a prompt when neither the asset whitelist nor debug mode is enabled.
        if (!DebugAsset.Use_WhiteList && !DebugBasic.isOpen)
        {

            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip("跳转地址没有勾选，请确认");
        }

        // The error report is sent after the stage load starts, with whatever exceptions have been
        // collected so far.
        SendErrorLog();
    }
	
	//进入初始场景
	void EnterDefaultStage()
	{
		// Unit test mode stays on the boot scene and loads no stage.
		if(!unitTest)
		{
            Debug.LogWarning(CommTime.GetNowTimeString() + " Launch EnterStage :" + firstStage);
            Singleton<StageMgr>.Instance.LoadStage(firstStage,"");
		}
		else
		{
			Debug.LogWarning(CommTime.GetNowTimeString() + " Launch with UnitTest Mode");
		}
	}

    private void Update()
    {
        // Runs each frame: the reconnect timer, then session message dispatch, then the curve
        // updates.
        PluginSingleton<ReConnectTimer>.Instance.Update();

        Session.DiapatchAllMessage();

        GuiCurve.UpdateCurveInfo();

		// The back key is ignored while the UI shade is shown or a guide group is running.
		if(UIEffectControl.Instance.GetShade () == false)
		{
			if (Input.GetKeyUp (KeyCode.Escape) && !Singleton<GameGuideMgr>.Instance.inGuideGroup) 
			{
				EventDelegate.Execute (OnClickReturn);
			}
		}
		
		if(PluginSingleton<VersionMgr>.Instance.krGuildWarQueue)
		{
			// With the line-up queue enabled, the first Android back press while the line-up
			// window is open leaves the queue; the latch ignores later presses.
			if (Application.platform == RuntimePlatform.Android
			   && Input.GetKeyDown (KeyCode.Escape)
			   && BaseWindowWrapper<GuildLineUpWindow>.instance.hasOpen 
			   && !isKrGuildWarQueueSend)
			{
				isKrGuildWarQueueSend = true;
				BaseWindowWrapper<GuildLineUpWindow>.instance.OnLeave();
			}
		}
    }

    private void OnApplicationQuit()
    {
        // Order on quit: platform exit, logout of all sessions, the error report, then stopping
        // the download thread.
        PluginSingleton<ThirdPlatformMgr>.Instance.processExitGame();

        Session.LogoutAll();
        
        // send err log to server
		RefPlatformZone platformZone = RefPlatformZone.GetPlatformZone (PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformType ());
		if (platformZone != null && !PluginSingleton<VersionMgr>.Instance.closeErrorLogSend)
		{
			// Reports only when exceptions were collected; the entries are joined with semicolons
			// and base64 encoded before posting to the zone URL.
			if(LogRenderer.exceptionString.Count > 0)
			{
				Dictionary<string, string> dict = new Dictionary<string, string>();
				dict.Add ("serverID", Singleton<LoginMgr>.Instance.selectServer.ToString ());
				dict.Add ("cid", PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id.ToString ());
				dict.Add("adfrom", PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformName());
				dict.Add("clientVersion", Singleton<ClientVersionMgr>.Instance.localVersion);
				dict.Add("systemVersion", SystemInfo.operatingSystem);
				dict.Add ("errorInfo", Converter.base64_encode(string.Join(";", LogRenderer.exceptionString.ToArray ())));
				dict.Add ("zone", platformZone.Zone);
				HttpErrorReport.CreatePostHttpResponse (platformZone.Url, dict, 3000, null, Encoding.UTF8);
			}
		}

        PluginSingleton<DownloadAssetBundle>.Instance.StopThread();
    }

    void OnApplicationPause(bool _pause)
    {
        // Going to the background schedules notifications; coming back clears them and broadcasts
        // OnApplicationResume.
        if (_pause)
        {
            DebugLog.AddLog("OnApplicationPause");
            PluginSingleton<CrystalNotify>.Instance.BeginNotification();
        }
        else
        {
            PluginSingleton<CrystalNotify>.Instance.ClearNotification();

            WinMsg.SendMsg(WinMsgType.OnApplicationResume);
        }
    }


    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            // 切回前台的时候，检测是否有外挂行为。
            Singleton<CheckCheatMgr>.Instance.CheckCheat();
        }
    }
    #endregion

    public static bool IsUnitTest()
    {
        // With no Launch instance, the code counts as running under unit test.
        if (null == inst)
            return true;
        return inst.unitTest;
    }

    public static Coroutine Coroutine(IEnumerator routine)
    {
        // Needs inst set by Awake; calling it earlier throws a null reference.
        return inst.StartCoroutine(routine);
    }
	
	#region HeartBeat
	public void CenterHeartbeat ()
	{
        MJSession.Send(make_AFFFD_HeartBeat.Make());
	}
	
	public void GameHeartbeat() 
	{
        // The game heartbeat is skipped while the player id is still 0.
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id != 0)
        {
            session.Send(make_CFFFE_HeartBeat.Make());
        }
	}
    #endregion
	
    #region ErrorLog
    public void SendErrorLog()
    {
        RefPlatformZone platformZone = RefPlatformZone.GetPlatformZone(PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformType());
        if (platformZone != null)
        {
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("44_" + platformZone.Url);
        }
        
        // A non-empty ErrorLogKey in local storage allows one send; the key is cleared after
        // posting, so the report is not repeated until the key is set again.
        bool adLogKeyCanSend = LocalSave.GetString("ErrorLogKey") != string.Empty;

        if (platformZone != null && !PluginSingleton<VersionMgr>.Instance.closeErrorLogSend)
        {
            if (adLogKeyCanSend)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("serverID", Singleton<LoginMgr>.Instance.selectServer.ToString());
                dict.Add("cid", PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id.ToString());
                dict.Add("adfrom", PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformName());
                dict.Add("clientVersion", Singleton<ClientVersionMgr>.Instance.localVersion);
                dict.Add("systemVersion", SystemInfo.operatingSystem);
                dict.Add("errorInfo", Converter.base64_encode(string.Join(";", LogRenderer.exceptionString.ToArray())));
                dict.Add("zone", platformZone.Zone);
                HttpErrorReport.CreatePostHttpResponse(platformZone.Url, dict, 3000, null, Encoding.UTF8);

                LocalSave.SetString("ErrorLogKey", string.Empty);
            }
            
        }
    }
    #endregion
}
