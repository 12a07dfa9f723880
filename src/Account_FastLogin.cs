/*
 * Logs in without a user name by sending a device-derived token to the login server, then passes
 * the returned uid and session code to the caller's callback. Init registers three login-server
 * handlers and Clear removes the same three, so the two are used as a pair. StartLogin and ReLogin
 * store the callback before sending, because OnReceiverLoginResult later calls it through
 * OnGetToken. A successful registration and a "newer in" result both loop back into
 * Send_LoginMessage. The device ID saved under DeviceID_KEY links the two paths: sending compares
 * it with the current ID, and a success with no identification code rewrites it.
 */
using c2a;
using CrystalNetClient;
using UnityEngine;

public class Account_FastLogin : Singleton<Account_FastLogin>, IAccount
{
    /// <summary>
    /// Called by OnGetToken on every successful login, so StartLogin or ReLogin must have set it
    /// before a success result arrives.
    /// </summary>
    private System.Action<string, long, string> tokenCallback;

    private string platformName;

    /// <summary>
    /// LocalSave key for the device ID recorded at the last successful login without an
    /// identification code; Send_LoginMessage compares it with the current ID.
    /// </summary>
    public string DeviceID_KEY = "DeviceID_KEY";

    /// <summary>
    /// LocalSave key holding a ';'-separated history of "time---device id" entries, maintained by
    /// CheckSystemInfoDeviceUniqueID.
    /// </summary>
    private string Check_DeviceID_KEY = "Check_DeviceID_KEY";

    public string MJSessionCode { get; set; }

    public long UID { get; set; }

    /// <summary>
    /// The ru flag is checked first, so when both VersionMgr flags are set the result is "ruuser".
    /// With neither set, an empty platform name is sent.
    /// </summary>
    public string GetFastLoginPlatformName()
    {
        if (PluginSingleton<VersionMgr>.Instance.ruFastLoginPlatformName)
        {
            return "ruuser";
        }
        else if (PluginSingleton<VersionMgr>.Instance.jpFastLoginPlatformName)
        {
            return "jpuser";
        }

        return string.Empty;
    }

    public void Init()
    {
        // Message codes 80, 81 and 112 in the login-server scope go to the login result, kick-out
        // and registration result handlers.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 80, new ProtolHandler.NetMessageHandler(this.OnReceiverLoginResult), true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 81, new ProtolHandler.NetMessageHandler(this.OnServerKickOut), true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 112, new ProtolHandler.NetMessageHandler(this.OnGetRegisterResult), true);
    }

    public void Clear()
    {
        // Mirrors Init with the same scope, codes and methods, so every handler registered there
        // is named here for removal.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 80, new ProtolHandler.NetMessageHandler(this.OnReceiverLoginResult));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 81, new ProtolHandler.NetMessageHandler(this.OnServerKickOut));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 112, new ProtolHandler.NetMessageHandler(this.OnGetRegisterResult));
    }

    public void StartLogin(System.Action<string, long, string> callback)
    {
        this.tokenCallback = callback;
        this.Send_LoginMessage();
    }

    /// <summary>
    /// Unlike StartLogin, the login message is sent first and JpGameLoginWindow is then opened.
    /// </summary>
    public void ReLogin(System.Action<string, long, string> callback)
    {
        this.tokenCallback = callback;
        this.Send_LoginMessage();

        BaseWindowWrapper<JpGameLoginWindow>.Open();
    }

    public void Logout()
    {
        // Only shows a prompt whose confirm button quits the application; no saved key is cleared.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("GameLogout"), new EventDelegate.Callback(UnityEngine.Application.Quit), null);
    }

    private void OnGetToken()
    {
        // The user name is empty because this login has none; uid and session code come from the
        // latest success result.
        tokenCallback(string.Empty, UID, MJSessionCode);
    }

    private void OnReceiverLoginResult(NetworkPacket _msg)
    {
        R_Login.data dt = _msg.GetPacketData<R_Login.data>();
        // The status is forwarded to statistics for every result, before the result code is
        // examined.
        PluginSingleton<ThirdPlatformMgr>.Instance.LoginInfoStatistics(dt.status);
        switch ((LoginResult)dt.result)
        {
            case LoginResult.ret_login_success:
                MJSessionCode = dt.sessionCode;
                UID = dt.uid;
                // With no identification code, the current device ID is saved and read back as the
                // logged-in ID, so the next Send_LoginMessage sees the saved and current IDs as
                // equal. Otherwise the identification code is used and the saved key is left as it
                // was.
                if (ThirdPlatformMgr.IdentificationCode == string.Empty)
                {
                    LocalSave.SetString(DeviceID_KEY, PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier());
                    PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID = LocalSave.GetString(DeviceID_KEY);
                }
                else
                {
                    PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID = ThirdPlatformMgr.IdentificationCode;
                }
                // The callback runs before ThirdPlatformMgr.userId is set below, so code it
                // triggers cannot rely on userId already holding the new uid.
                OnGetToken();
                PluginSingleton<ThirdPlatformMgr>.Instance.userId = dt.uid;
                break;
            // The prompt's confirm button sends the same login message again.
            case LoginResult.ret_login_newer_in:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                    GameMessage.GetLang(dt.result.ToString()),
                    new EventDelegate.Callback(Send_LoginMessage),
                    null);
                break;
            // Any other result shows the localized text keyed by the enum name, with no retry.
            default:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                    GameMessage.GetLang(dt.result.ToString()),
                    null,
                    null);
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

    private void OnGetRegisterResult(NetworkPacket _msg)
    {
        R_UserRegistration.data dt = _msg.GetPacketData<R_UserRegistration.data>();
        switch ((RegUserResult)dt.result)
        {
            // After registration the login is repeated with the device token, not with the
            // registered name.
            case RegUserResult.ret_reg_succeed:
                BaseWindowWrapper<MJRegWindow>.Close();
                Send_LoginMessage();
                break;
            default:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(dt.result.ToString()), null, null);
                break;
        }
    }

    public void Send_LoginMessage()
    {
        string currentServerAddress = Launch.MJSession.SocketAddress;
        // Token choice, traced: saved empty and current "B" gives "B"; saved "A" and current "B"
        // gives "A_B"; saved equal to current gives the current ID alone. A non-empty
        // identification code overrides all three.
        string savedDeviceID = LocalSave.GetString(DeviceID_KEY);
        string nowDeviceID = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
        if (string.IsNullOrEmpty(savedDeviceID))
        {
            savedDeviceID = nowDeviceID;
        }
        string DeviceToken = savedDeviceID + "_" + nowDeviceID;
        if (savedDeviceID.Equals(nowDeviceID))
        {
            DeviceToken = nowDeviceID;
        }
        if (ThirdPlatformMgr.IdentificationCode != string.Empty)
        {
            DeviceToken = ThirdPlatformMgr.IdentificationCode;
        }
        // The token goes in the second argument, where Account_MJ sends its hashed password. The
        // first argument is empty, and the platform and charge platform names fill the fifth and
        // sixth.
        Launch.MJSession.Send(make_Af150_Login.Make(string.Empty, DeviceToken, currentServerAddress, nowDeviceID, GetFastLoginPlatformName(), PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformChargeName(), string.Empty, string.Empty));
    }

    public void Send_RegisterUser(string _username, string _password)
    {
        string currentServerAddress = Launch.MJSession.SocketAddress;
        string uid = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
        // Only the MD5 of the password is sent, and the device ID goes in the uid slot.
        string psw = Converter.getMD5Hash(_password);
        Launch.MJSession.Send(make_Af170_UserRegistration.Make(_username, psw, currentServerAddress, uid));
    }

    public void Send_ChenckName(string _username)
    {
        Launch.MJSession.Send(make_Af160_UsernameCheck.Make(_username));
    }

    /// <summary>
    /// Appends a new "time---id" entry when the last recorded device ID differs from SystemInfo's.
    /// It then posts the whole history, base64-encoded, together with server, player, platform and
    /// version details and a 3000 timeout.
    /// </summary>
    private void CheckSystemInfoDeviceUniqueID()
    {
        if (LocalSave.GetString(Check_DeviceID_KEY) == string.Empty)
        {
            LocalSave.SetString(Check_DeviceID_KEY, System.DateTime.Now.ToString() + "---" + SystemInfo.deviceUniqueIdentifier);
        }
        else
        {
            // Only the last ';'-separated entry is compared. An entry without "---" splits into a
            // single element, so index 1 throws inside the try and the message is logged.
            System.Collections.Generic.List<string> strAttr = new System.Collections.Generic.List<string>(LocalSave.GetString(Check_DeviceID_KEY).ToString().Split(new string[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries));
            string uuidtime = strAttr[strAttr.Count - 1];
            System.Collections.Generic.List<string> uuidandtimeAttr = new System.Collections.Generic.List<string>(uuidtime.Split(new string[] { "---" }, System.StringSplitOptions.RemoveEmptyEntries));
            try
            {
                if (uuidandtimeAttr[1] != SystemInfo.deviceUniqueIdentifier)
                {
                    string newuuidtime = LocalSave.GetString(Check_DeviceID_KEY) + ";" + System.DateTime.Now.ToString() + "---" + SystemInfo.deviceUniqueIdentifier;
                    LocalSave.SetString(Check_DeviceID_KEY, newuuidtime);
                    System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
                    dict.Add("serverID", Singleton<LoginMgr>.Instance.selectServer.ToString());
                    dict.Add("cid", PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id.ToString());
                    dict.Add("adfrom", PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformName());
                    dict.Add("clientVersion", Singleton<ClientVersionMgr>.Instance.localVersion);
                    dict.Add("systemVersion", SystemInfo.operatingSystem);
                    dict.Add("errorInfo", Converter.base64_encode(LocalSave.GetString(Check_DeviceID_KEY)));
                    dict.Add("zone", "RUACCOUNTCHECK");
                    HttpErrorReport.CreatePostHttpResponse("http://log.gamelogs.example/admin.php/Index/index", dict, 3000);
                }
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
            }
        }
    }
}
