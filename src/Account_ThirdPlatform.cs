/*
 * Logs in through a third-party SDK. DoGetToken subscribes OnThirdPlatformCheck to the SDK login
 * callback and starts an SDK login or relogin; when the SDK returns a token it is sent to the
 * login server, optionally after fetching the client IP and country. OnReceiverLoginResult passes
 * uid and session code to the stored callback on success and offers a retry through DoGetToken on
 * the listed failures. The saved LocalKey_NeedReLogin flag chooses between SDK login and relogin:
 * logout paths set it and a received token clears it.
 */
using c2a;
using CrystalNetClient;
using System.Collections;
using UnityEngine;

public class Account_ThirdPlatform : Singleton<Account_ThirdPlatform>, IAccount
{
    public const string LocalKey_NeedReLogin = "ThirdPlatform_NeedReLogin";

    private System.Action<string, long, string> tokenCallback;
    public long UserID { get; set; }
    public string Token { get; set; }
    public string SessionCode { get; set; }
    /// <summary>
    /// DoGetToken passes it to processSDKReLogin. Both logout handlers reset it to 0, while Logout
    /// passes 1 directly.
    /// </summary>
    public int reLoginStyle = 0;

    public void Init()
    {
        // Each Init adds one more subscription and each Clear removes one, so the two must
        // alternate.
        PluginSingleton<ThirdPlatformMgr>.Instance.userLogoutCallBack += OnThirdPlatformLogout;
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 80, new ProtolHandler.NetMessageHandler(this.OnReceiverLoginResult), true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 81, new ProtolHandler.NetMessageHandler(this.OnServerKickOut), true);
    }

    public void Clear()
    {
        PluginSingleton<ThirdPlatformMgr>.Instance.userLogoutCallBack -= OnThirdPlatformLogout;
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 80, new ProtolHandler.NetMessageHandler(this.OnReceiverLoginResult));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 81, new ProtolHandler.NetMessageHandler(this.OnServerKickOut));
    }

    //等SDK登陆成功之后SDK的回调
    private void OnThirdPlatformCheck(string _strTokenKey)
    {
        DebugLog.AddLog(string.Format("Account_ThirdPlatform.OnThirdPlatformCheck: {0}", _strTokenKey));
        Token = _strTokenKey;
        // When the flag is set, a coroutine sends the login after a download, so the unsubscribe
        // and flag clear below run before that send.
        if (PluginSingleton<VersionMgr>.Instance.enUrlDownLoadIpAndCountry)
        {
            string url = GameMessage.GetLang("GetIPAndCountryURL");
            CoDelegator.Instance.StartCoroutine(LoadAndSendIpCountry(url));
        }
        else
        {
            Send_LoginMessage(PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformName(), PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformChargeName(), Token);
        }
        // Unsubscribes itself so that a later SDK callback does not resend; DoGetToken subscribes
        // again on each attempt.
        PluginSingleton<ThirdPlatformMgr>.Instance.userLoginCallBack -= OnThirdPlatformCheck;

        LocalSave.SetBool(LocalKey_NeedReLogin, false);
    }

    public void OnThirdPlatformLogout()
    {
        // Only outside the launch and login screens does an SDK logout end the game session;
        // otherwise just the login cache is cleared.
        if (Singleton<StageMgr>.Instance.GameScene != GameStage.Launch && Singleton<StageMgr>.Instance.GameScene != GameStage.LoginScreen)
        {
            LocalSave.SetBool(LocalKey_NeedReLogin, true);
            Singleton<Account_ThirdPlatform>.Instance.reLoginStyle = 0;
            Singleton<LoginMgr>.Instance.loginStyle = LoginStyle.ReloginSDK;
            // Registered for this logout only; OnGoBackToLoginWnd removes it when message 82
            // arrives.
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_world, 82, new ProtolHandler.NetMessageHandler(this.OnGoBackToLoginWnd), false);
            // The logout goes over Launch.session, not the MJSession used for login messages.
            Launch.session.Send(make_C0152_Logout.Make());
        }
        else
        {
            Singleton<LoginMgr>.Instance.ClearLoginCache();
        }
    }

    private void OnGoBackToLoginWnd(NetworkPacket _msg)
    {
        // Unregisters itself first, then resets player id, world boss timer and login cache before
        // loading the login screen.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_world, 82, new ProtolHandler.NetMessageHandler(this.OnGoBackToLoginWnd));
        Singleton<Account_ThirdPlatform>.Instance.reLoginStyle = 0;
        Singleton<LoginMgr>.Instance.loginStyle = LoginStyle.ReloginSDK;
        PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id = 0;
        Singleton<WorldBossMgr>.Instance.InspiringTime = 0;
        Singleton<LoginMgr>.Instance.ClearLoginCache();
        Singleton<StageMgr>.Instance.LoadStage(GameStage.LoginScreen);
    }

    public void OnThirdPlatformSwitchLogin()
    {
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("GameSwitchLogin"), new EventDelegate.Callback(PluginSingleton<ThirdPlatformMgr>.Instance.processExitGame), null);
    }

    private void DoGetToken()
    {
        DebugLog.AddLog("Account_ThirdPlatform.DoGetToken");
        PluginSingleton<ThirdPlatformMgr>.Instance.userLoginCallBack += OnThirdPlatformCheck;
        // With the flag set, the SDK relogin uses reLoginStyle and is told the game returned to
        // the login screen; otherwise a plain SDK login starts.
        if (LocalSave.GetBool(LocalKey_NeedReLogin))
        {
            PluginSingleton<ThirdPlatformMgr>.Instance.processSDKReLogin(reLoginStyle);
            PluginSingleton<ThirdPlatformMgr>.Instance.processGameRetureLoginScreen();
            PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface("12");
        }
        else
        {
            PluginSingleton<ThirdPlatformMgr>.Instance.processSDKLogin();
            PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface("3");
        }
    }

    public void StartLogin(System.Action<string, long, string> callback)
    {
        tokenCallback = callback;

        DoGetToken();
    }

    public void ReLogin(System.Action<string, long, string> callback)
    {
        // Setting the flag first makes DoGetToken take the relogin path.
        LocalSave.SetBool(LocalKey_NeedReLogin, true);
        StartLogin(callback);
    }

    public void Logout()
    {
        LocalSave.SetBool(LocalKey_NeedReLogin, true);
        // Sets the flag, starts an SDK relogin with style 1, then offers the exit prompt.
        PluginSingleton<ThirdPlatformMgr>.Instance.processSDKReLogin(1);

        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("GameLogout"), new EventDelegate.Callback(PluginSingleton<ThirdPlatformMgr>.Instance.processExitGame), null);
    }

    public void OnGetToken()
    {
        tokenCallback(string.Empty, UserID, SessionCode);
    }

    /// <summary>
    /// Expects "ip,country" text. "a,b" gives ip "a" and country "b". Text without a comma sets ip
    /// to the whole text, then index 1 throws and is caught, leaving country empty. After a
    /// download error the login is still sent with whatever was parsed.
    /// </summary>
    IEnumerator LoadAndSendIpCountry(string _shortUrl)
    {
        WWW localWWW = new WWW(_shortUrl);
        yield return localWWW;
        if (localWWW.error != null)
        {
            Debug.LogError("WWW download had an error:" + localWWW.error);

        }
        string ip = string.Empty;
        string country = string.Empty;
        try
        {
            Debug.Log(localWWW.text);
            string[] tempstring = localWWW.text.Split(',');
            ip = tempstring[0];
            // A trailing comma gives an empty second part, which leaves country empty.
            if (tempstring[1] != null && tempstring[1] != string.Empty)
            {
                country = tempstring[1];
            }
        }
        catch (System.SystemException e)
        {
            Debug.LogError("fail to get ip and country " + e);

        }
        Send_LoginMessage(PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformName(), PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformChargeName(), Token, ip, country);
        localWWW.Dispose();

    }


    private void OnReceiverLoginResult(NetworkPacket _msg)
    {
        R_Login.data dt = _msg.GetPacketData<R_Login.data>();
        PluginSingleton<ThirdPlatformMgr>.Instance.LoginInfoStatistics(dt.status);
        switch ((LoginResult)dt.result)
        {
            // These failures show the localized message, and its confirm button restarts the SDK
            // login. Results not listed here, such as "newer in", get no response.
            case LoginResult.ret_token_mismatch:
            case LoginResult.ret_session_expired:
            case LoginResult.ret_login_incapable:
            case LoginResult.ret_login_banned:
            case LoginResult.ret_account_expired:
            case LoginResult.ret_client_obsolete:
            case LoginResult.ret_invalid_parameter:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(dt.result.ToString()), new EventDelegate.Callback(DoGetToken), null);
                break;
            case LoginResult.ret_login_success:
                UserID = dt.uid;
                SessionCode = dt.sessionCode;
                OnGetToken();
                break;
        }
    }

    private void OnServerKickOut(NetworkPacket _msg)
    {
        R_Kickout.data dt = _msg.GetPacketData<R_Kickout.data>();
        switch ((KickOutType)dt.ko)
        {
            case KickOutType.kick_out_account_expired:
                break;
            case KickOutType.kick_out_banned:
                break;
            case KickOutType.kick_out_replacement:
                break;
            case KickOutType.kick_out_interval_time:
                break;
        }
    }

    /// <summary>
    /// The SDK auth code goes in the second argument and the first stays empty; IP and country
    /// default to empty when the lookup is skipped.
    /// </summary>
    public void Send_LoginMessage(string _platformName, string _chargePlatformName, string _authcode, string _clientIP = "", string _country = "")
    {
        string currentServerAddress = Launch.MJSession.SocketAddress;
        string uid = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
        Launch.MJSession.Send(make_Af150_Login.Make(string.Empty, _authcode, currentServerAddress, uid, _platformName, _chargePlatformName, _clientIP, _country));
    }
}
