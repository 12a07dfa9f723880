/*
 * Logs in with a user name and password and remembers up to three accounts, reporting uid and
 * session code through the stored callback. Remembered accounts live in two LocalSave strings,
 * RecordAccount and RecordPsw, which hold names and passwords line by line at matching positions.
 * GetUser parses them into accountList, and RecordUser and DeleteUser write them back. The current
 * pair is kept separately under the MJUser and MJPsw keys. StartLogin loads these and logs in
 * directly when both are set, otherwise it opens MJLoginWindow; the server's reply reaches
 * OnReceiverLoginResult, which records the user and fires the callback.
 */
using c2a;
using CrystalNetClient;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Account_MJ : Singleton<Account_MJ>, IAccount
{
    private const string LocalKey_MJUser = "MJUser";
    private const string LocalKey_MJPsw = "MJPsw";

    private System.Action<string, long, string> tokenCallback;

    public string MJUser { get; set; }
    public string MJPsw { get; set; }
    public long MJUID { get; set; }
    public string MJSessionCode { get; set; }

    /// <summary>
    /// Maps name to password. GetUser fills it with at most three entries, and RecordUser and
    /// DeleteUser rewrite storage from it.
    /// </summary>
    public Dictionary<string, string> accountList = new Dictionary<string, string>();

    /// <summary>
    /// Newline-separated names; their line order must match RecordPsw, because GetUser pairs the
    /// two by position.
    /// </summary>
    private string RecordAccount
    {
        get
        {
            return LocalSave.GetString("RecordAccount");
        }

        set
        {
            LocalSave.SetString("RecordAccount", value);
        }
    }

    private string RecordPsw
    {
        get
        {
            return LocalSave.GetString("RecordPsw");
        }

        set
        {
            LocalSave.SetString("RecordPsw", value);
        }
    }


    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 80, new ProtolHandler.NetMessageHandler(this.OnReceiverLoginResult), true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 81, new ProtolHandler.NetMessageHandler(this.OnServerKickOut), true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)NetMsgId.net_scope_join_login_server, 112, new ProtolHandler.NetMessageHandler(this.OnGetRegisterResult), true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 80, new ProtolHandler.NetMessageHandler(this.OnReceiverLoginResult));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 81, new ProtolHandler.NetMessageHandler(this.OnServerKickOut));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)NetMsgId.net_scope_join_login_server, 112, new ProtolHandler.NetMessageHandler(this.OnGetRegisterResult));
    }

    public void StartLogin(System.Action<string, long, string> callback)
    {
        this.tokenCallback = callback;

        GetUser();

        // When VersionMgr.fastLogin is set, GetUser has already generated a pair if none was
        // saved, so this branch always logs in directly.
        if (!string.IsNullOrEmpty(MJUser) && !string.IsNullOrEmpty(MJPsw))
        {
            ConfirmLogin();
        }
        else
        {
            BaseWindowWrapper<MJLoginWindow>.Open();
        }
    }

    public void OnGetToken()
    {
        // The callback runs before MJLoginWindow closes.
        this.tokenCallback(MJUser, MJUID, MJSessionCode);

        BaseWindowWrapper<MJLoginWindow>.Close();
    }

    /// <summary>
    /// Writes the given user first and the rest in accountList enumeration order, so the latest
    /// login leads both records. Example: list {a, b}, record c gives lines c, a, b in both
    /// strings.
    /// </summary>
    public void RecordUser(string _user, string _psw)
    {
        // The indexer replaces the password of a repeated name, where Add would throw.
        accountList[_user] = _psw;

        StringBuilder curname = new StringBuilder();
        StringBuilder curpsw = new StringBuilder();

        curname.AppendLine(_user);
        curpsw.AppendLine(_psw);
        foreach (string key in accountList.Keys)
        {
            if (!key.Equals(_user))
            {
                curname.AppendLine(key);
                curpsw.AppendLine(accountList[key]);
            }
        }

        RecordAccount = curname.ToString();
        RecordPsw = curpsw.ToString();

        MJUser = _user;
        MJPsw = _psw;

        // The current pair is saved apart from the list so that StartLogin can log in again
        // without the window.
        LocalSave.SetString(LocalKey_MJUser, _user);
        LocalSave.SetString(LocalKey_MJPsw, _psw);
    }

    public void DeleteUser(string _user)
    {
        // Reloads from storage first, which replaces in-memory changes and also resets MJUser and
        // MJPsw from their keys.
        GetUser();

        accountList.Remove(_user);

        StringBuilder curname = new StringBuilder();
        StringBuilder curpsw = new StringBuilder();

        foreach (string key in accountList.Keys)
        {
            curname.AppendLine(key);
            curpsw.AppendLine(accountList[key]);
        }

        RecordAccount = curname.ToString();
        RecordPsw = curpsw.ToString();
    }

    /// <summary>
    /// Clears only the remembered list; the current MJUser and MJPsw keys stay.
    /// </summary>
    public void ClearRecord()
    {
        accountList.Clear();
        RecordAccount = string.Empty;
        RecordPsw = string.Empty;
    }

    public void GetUser()
    {
        accountList.Clear();
        System.IO.StringReader curname = new System.IO.StringReader(RecordAccount);
        System.IO.StringReader curpsw = new System.IO.StringReader(RecordPsw);
        // Peek returns -1 at the end of a string, so the loop stops when either reader runs out,
        // and surplus lines in the longer record are ignored.
        while (curname.Peek() > 0 && curpsw.Peek() > 0)
        {
            string name = curname.ReadLine();
            string psw = curpsw.ReadLine();
            // Both readers have already advanced, so skipping a pair with a blank side keeps the
            // positions aligned.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(psw))
            {
                continue;
            }
            accountList[name] = psw;
            // Caps the list at three distinct names. Later lines are dropped here, and a following
            // RecordUser or DeleteUser rewrites storage from this list, so they are lost.
            if (accountList.Count == 3)
            {
                break;
            }
        }

        MJUser = LocalSave.GetString(LocalKey_MJUser);
        MJPsw = LocalSave.GetString(LocalKey_MJPsw);

        // Under fastLogin with no saved pair, a random number from 10000000 to 99999998 becomes
        // both name and password, for example 48213907 for each, and it is saved at once.
        if (PluginSingleton<VersionMgr>.Instance.fastLogin)
        {
            if (MJUser.Length == 0 || MJPsw.Length == 0)
            {
                MJUser = UnityEngine.Random.Range(10000000, 99999999).ToString();
                MJPsw = MJUser;
                LocalSave.SetString(LocalKey_MJUser, MJUser);
                LocalSave.SetString(LocalKey_MJPsw, MJUser);
            }
        }
    }

    /// <summary>
    /// Only opens the login window; unlike StartLogin it never logs in with a saved pair.
    /// </summary>
    public void ReLogin(System.Action<string, long, string> callback)
    {
        this.tokenCallback = callback;

        BaseWindowWrapper<MJLoginWindow>.Open();
    }

    /// <summary>
    /// Deletes the current pair but keeps the remembered list, so the next StartLogin opens the
    /// window unless fastLogin generates a new pair.
    /// </summary>
    public void Logout()
    {
        LocalSave.DeleteKey(LocalKey_MJUser);
        LocalSave.DeleteKey(LocalKey_MJPsw);

        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("GameLogout"), new EventDelegate.Callback(PluginSingleton<ThirdPlatformMgr>.Instance.processExitGame), null);
    }

    public void ConfirmLogin()
    {
        // When either field is empty, a prompt is shown and nothing is sent.
        if (MJUser.Equals(string.Empty) || MJPsw.Equals(string.Empty))
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("PasswordNoEmpty"), null, null);
            return;
        }

        Send_LoginMessage(MJUser, MJPsw);
    }

    /// <summary>
    /// Stores the pair first, so that ConfirmLogin in OnGetRegisterResult logs in with the
    /// just-registered credentials.
    /// </summary>
    public void RegAccount(string user, string psw)
    {
        MJUser = user;
        MJPsw = psw;

        Send_RegisterUser(user, psw);
    }

    private void OnReceiverLoginResult(NetworkPacket _msg)
    {
        R_Login.data dt = _msg.GetPacketData<R_Login.data>();
        PluginSingleton<ThirdPlatformMgr>.Instance.LoginInfoStatistics(dt.status);
        switch ((LoginResult)dt.result)
        {
            case LoginResult.ret_login_success:
                MJUID = dt.uid;
                MJSessionCode = dt.sessionCode;
                // The account is recorded before the callback fires and the window closes.
                RecordUser(MJUser, MJPsw);
                OnGetToken();
                break;
            // The confirm button retries ConfirmLogin with the same credentials.
            case LoginResult.ret_login_newer_in:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                    GameMessage.GetLang(dt.result.ToString()),
                    new EventDelegate.Callback(ConfirmLogin),
                    null);
                break;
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
            case RegUserResult.ret_reg_succeed:
                BaseWindowWrapper<MJRegWindow>.Close();
                ConfirmLogin();
                break;
            default:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(dt.result.ToString()), null, null);
                break;
        }
    }

    public void Send_LoginMessage(string _username, string _password)
    {
        string currentServerAddress = Launch.MJSession.SocketAddress;
        string uid = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
        // Sends SHA-256 of the user name, MD5 of the password and MD5 of the user name plus a
        // fixed suffix, joined in that order; the plain password is not passed to Make.
        string psw = Converter.getSHA256Hash(_username + Converter.getMD5Hash(_password) + Converter.getMD5Hash(_username + "LOGIN_SALT_PLACEHOLDER"));
        Launch.MJSession.Send(make_Af150_Login.Make(_username, psw, currentServerAddress, uid, string.Empty, string.Empty, string.Empty, string.Empty));
    }

    public void Send_RegisterUser(string _username, string _password)
    {
        string currentServerAddress = Launch.MJSession.SocketAddress;
        string uid = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
        // Registration sends only the MD5 of the password, which differs from the combined hash
        // used for login.
        string psw = Converter.getMD5Hash(_password);
        MJUser = _username;
        MJPsw = _password;
        Launch.MJSession.Send(make_Af170_UserRegistration.Make(_username, psw, currentServerAddress, uid));
    }

    public void Send_ChenckName(string _username)
    {
        // No handler for this request's reply is registered in this class.
        Launch.MJSession.Send(make_Af160_UsernameCheck.Make(_username));
    }
}
