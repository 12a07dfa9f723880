/*
 * Runs the client login flow: it gets a token from the account logic, requests and pages the
 * server list, remembers recently used servers on the device, connects to the chosen game server
 * and reacts to the enter-game reply. StartLogin clears cached player state and calls Login, and
 * the account logic hands the token back to GetToken. GetToken requests the server list, whose
 * reply rebuilds serverList and serverPages and then ResetLastLoginServer picks the server to
 * preselect. LoginSever connects using that server's address, EnterGame sends the stored
 * credentials with selectServer, and EnterGameResult either enters the game or shows the failure.
 * Init must run first, because it registers the packet handlers that every reply depends on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class LoginMgr : Singleton<LoginMgr>
{
    /// <summary>
    /// LocalSave key whose value is a comma-separated list of server ids with the latest login
    /// last, written by SaveLastLogin and read by GetLastLoginServerIdList.
    /// </summary>
    public const string LocalKey_LastServerId = "LastServerId";
    public const string KEY_COPYRIGHT_Jajp = "JP_COPYRIGHT_SHOWED";
	public const string KEY_COPYRIGHT_KOKR = "KOKR_COPYRIGHT_SHOWED";
    public const string KEY_MEMORY_PROMPT = "RU_MEMORY_PROMPT";

    /// <summary>
    /// Servers per entry of serverPages; for example 23 listed servers give pages of 10, 10 and 3.
    /// </summary>
    public const int PAGE_COUNT = 10;

    /// <summary>
    /// With CheckLogin, Login starts a fresh account login; with ReloginSDK, Login calls ReLogin
    /// once and then sets NONE, so later Login calls do nothing until the style is set again.
    /// </summary>
    public LoginStyle loginStyle = LoginStyle.CheckLogin;

    public long userId = 0;

    public string userName = string.Empty;

    public int newestServerId = 0;           // 最新服务器ID

    public int selectServer = 0;             // 选择的服务器ID

    /// <summary>
    /// Filled only in the non-krServerIDShowType path of OnGetSeverListResult and by
    /// GetSeverListFromThirdPlatForm.
    /// </summary>
    public List<List<ServerInfo>> serverPages = new List<List<ServerInfo>>();                    // 服务器列表

    /// <summary>
    /// Keyed by server id and rebuilt on every server-list reply; lookups through the indexer throw
    /// KeyNotFoundException for ids that are not listed.
    /// </summary>
    public Dictionary<int, ServerInfo> serverList = new Dictionary<int, ServerInfo>();           // 服务器列表

    /// <summary>
    /// Set from the token in GetToken, cleared by ReLogin and ClearLoginCache, and sent with
    /// EnterGame.
    /// </summary>
    private string sessionCode = string.Empty;               // session code

    /// <summary>
    /// Rebuilt by ResetLastLoginServer as recent-login ids that are still listed, newest first,
    /// possibly followed by every listed id; last[0] is the server preselected on the login screen.
    /// </summary>
    public List<int> last = new List<int>();                            // 推荐的服务器列表
    public List<int> lastLogin = new List<int>();                       // 最近登录的服务器列表

    /// <summary>
    /// Raw semicolon-separated id text from the server-list reply, parsed on demand by
    /// GetRecommentServerId.
    /// </summary>
    public string recommentServerList = null;
    
    /// <summary>
    /// Maps a platform name to its bound account, where an empty string means unbound; rebuilt by
    /// OnGetAccountBindInfo.
    /// </summary>
    public Dictionary<string, string> bindInfoMap = new Dictionary<string, string>();

    /// <summary>
    /// Holds the isOpen flag of the latest fast-login info reply.
    /// </summary>
    public bool togValue = false;

    /// <summary>
    /// Throws if selectServer is not in serverList; GetServerInfo() returns null in that case
    /// instead.
    /// </summary>
    public string serverName
    {
        get { return serverList[selectServer].name; }
    }

    /// <summary>
    /// True as soon as one platform has a non-empty account; an empty map gives false.
    /// </summary>
    public bool HasBinded {
        get {
            foreach (string account in bindInfoMap.Values)
            {
                if (!string.IsNullOrEmpty(account))
                {
                    return true;
                }
            }
            return false;
        }
    }
    #region public methods
    /// <summary>
    /// The kick-out and enter-game handlers are registered in every case. With a third-party server
    /// list and verify2 access, only SDK config "9" is requested and the 241 handlers are not
    /// registered, so the list arrives through the broadcast registered at the end.
    /// </summary>
    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1, 81, OnKickout, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 0, EnterGameResult, true);
        if (PluginSingleton<VersionMgr>.Instance.thirdplatformserverlist && 
            PluginSingleton<ThirdPlatformMgr>.Instance.thirdPlatformAccessType == AccesstypeTable.verify2) { 

            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("9");
        } else { 
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 0, OnGetSeverListResult, true);

            if (PluginSingleton<VersionMgr>.Instance.fastLogin &&
                PluginSingleton<ThirdPlatformMgr>.Instance.thirdPlatformAccessType == AccesstypeTable.verify) {

                PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("12");
            }
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 83, OnAccount, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 87, OnGetAccountBindInfo, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 88, OnAccountBind, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 89, OnAccountUnbind, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 90, OnSwitchAccount, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 97, OnFastLoginCheck, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 99, OnFastLoginClose, true);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 98, OnFastLoginInfo, true);
        }
        WinMsg.RegisterMsg(WinMsgType.GetSeverListFromThirdPlatForm, new BroadcastCallBack(OnGetSeverListFromThirdPlatForm));

    }

	/// <summary>
	/// Removes the broadcast and the kick-out, enter-game, server-list and account-removal
	/// handlers.
	/// </summary>
	public void Clear()
    {
        WinMsg.UnregisterMsg(WinMsgType.GetSeverListFromThirdPlatForm, new BroadcastCallBack(OnGetSeverListFromThirdPlatForm));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(1, 81, OnKickout);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 0, EnterGameResult);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(241, 0, OnGetSeverListResult);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(241, 83, OnAccount);
    }

    public string GetSessionCode()
    {
        return sessionCode;
    }

    /// <summary>
    /// Order matters: cached player data and the old session are dropped before the login window
    /// opens and Login starts the account flow.
    /// </summary>
    public void StartLogin()
    {
        ClearPlayerCache();

        Launch.session.Logout();

        if (PluginSingleton<VersionMgr>.Instance.fastLogin) {
            bool isCopyrightShowed = LocalSave.GetBool(KEY_COPYRIGHT_Jajp);
            BaseWindowWrapper<JpGameLoginWindow>.Open();


            if (!isCopyrightShowed)
            {
                BaseWindowWrapper<RightProtectWindow>.Open();
            }
        }
        else {
            BaseWindowWrapper<GameLoginWindow>.Open();
        }

        Login();
    }

    public void Login()
    {
        // Clears the saved re-login flag before the account logic starts, so that flag only
        // reflects state set after this login.
        if (loginStyle == LoginStyle.CheckLogin)
        {
            LocalSave.SetBool("ThirdPlatform_NeedReLogin", false);
            Singleton<AccountMgr>.Instance.AccountLogic.StartLogin(GetToken);
        }
        else if (loginStyle == LoginStyle.ReloginSDK)
        {
            Singleton<AccountMgr>.Instance.AccountLogic.ReLogin(GetToken);
            loginStyle = LoginStyle.NONE;
        }
    }

    /// <summary>
    /// Identity is cleared first so that nothing stale is sent before GetToken stores the new
    /// values.
    /// </summary>
    public void ReLogin()
    {
        userId = 0;
        userName = string.Empty;
        sessionCode = string.Empty;
        Singleton<AccountMgr>.Instance.AccountLogic.ReLogin(GetToken);
    }

    /// <summary>
    /// Called when entering the game fails, so the next attempt has to obtain a new token.
    /// </summary>
    public void ClearLoginCache() {
        userId = 0;
        userName = string.Empty;
        sessionCode = string.Empty;
        if (PluginSingleton<VersionMgr>.Instance.enFaceBook) {
            PluginSingleton<PlayerInforMgr>.Instance.facebookBindInfo = null;
            PluginSingleton<PlayerInforMgr>.Instance.isCheckBindStatue = false;
        }
    }

    public void Logout() {
        Singleton<AccountMgr>.Instance.AccountLogic.Logout();
    }

    /// <summary>
    /// Chooses the same window type as StartLogin and calls it through .instance, so that window
    /// has to be open already.
    /// </summary>
    public void ShowSelectSever(ServerInfo _sever)
    {
        if (PluginSingleton<VersionMgr>.Instance.fastLogin) {
            BaseWindowWrapper<JpGameLoginWindow>.instance.ShowSelectSever(_sever);
        }
        else {
            BaseWindowWrapper<GameLoginWindow>.instance.ShowSelectSever(_sever);
        }
    }

    /// <summary>
    /// Callback passed to the account logic; it sends the server-list request, whose reply arrives
    /// later in OnGetSeverListResult, and then stores the credentials.
    /// </summary>
    private void GetToken(string user, long uid, string token)
    {
        Send_RequireSeverList();
        userId = uid;
        userName = user;
        sessionCode = token;
        if (PluginSingleton<VersionMgr>.Instance.notice_BeforeGame.HasNotice && !PluginSingleton<VersionMgr>.Instance.ruForceCloseBeforeGameNotice)
        {
            bool isCopyrightShowed = LocalSave.GetBool(KEY_COPYRIGHT_Jajp);
            if (isCopyrightShowed || !PluginSingleton<VersionMgr>.Instance.fastLogin)
            {
                BaseWindowWrapper<NoticeWindow>.instance.OpenWnd(SysNoticeType.BeforeGame);
            }
        }
    }

    /// <summary>
    /// Pending outgoing packets are dropped before reconnecting. The socket-error prompt and the
    /// proto-version check are added as one-shot NGUI delegates, while SendDynamicKey stays
    /// registered for later connects.
    /// </summary>
    public void LoginSever(int _id)
    {
        Launch.session.ClearSendPackage();
      
        EventDelegate.Add(Launch.session.onSocketError, delegate()
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("ConnectServerAbnormal"), PluginSingleton<ReConnectTimer>.Instance.EndRetry, null);
        }, true);
        EventDelegate.Add(Launch.session.onConnectCallback, Singleton<ClientVersionMgr>.Instance.Send_CheckProtoVersion, true);
        EventDelegate.Add(Launch.session.onConnectCallback, Singleton<ClientVersionMgr>.Instance.SendDynamicKey);
        // Throws KeyNotFoundException for an unlisted id after the delegates above have already
        // been added.
        ServerInfo info = serverList[_id];
        Launch.session.domainName = info.ip;
        Launch.session.port = info.port;
        Launch.session.Connect(info.ip, info.port);

        // 完成消息
        selectServer = _id;

        PluginSingleton<PlayerInforMgr>.Instance.selectServer = _id;
    }

    /// <summary>
    /// 登录服务器不走SDK
    /// 调试GM 只用于调试内部版本
    /// Force_UserName 链接的SDK账号ID
    /// Force_Pid 账号唯一名称
    /// Force_LoginPsw 服务器登录密码 password 可以直接写到配置表里
    /// </summary>
    /// <param 服务器IP="Force_ServerIP"></param>
    /// <param 端口="Force_ServerPort"></param>
    /// <param 服务器id="_id"></param>
    public void DebugLoginSever(string Force_ServerIP, string Force_ServerPort, int _id)
    {
        // Skips the server list: once connected it sends a debug login built from the DebugNet
        // values.
        EventDelegate.Add(Launch.session.onSocketError, delegate()
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("ConnectServerAbnormal"), PluginSingleton<ReConnectTimer>.Instance.EndRetry, null);
        }, true);
        EventDelegate.Add(Launch.session.onConnectCallback, delegate()
        {
            Launch.session.Send(make_C0153_DebugLogin.Make(DebugNet.Force_UserName, DebugNet.Force_Pid, DebugNet.Force_LoginPsw, string.Empty));
        }, true);
        Launch.session.domainName = Force_ServerIP;
        // int.Parse throws FormatException for a non-numeric port, after both delegates have
        // already been registered.
        Launch.session.port = int.Parse(Force_ServerPort);
        Launch.session.Connect(Force_ServerIP, int.Parse(Force_ServerPort));

        // 完成消息
        selectServer = _id;

        PluginSingleton<PlayerInforMgr>.Instance.selectServer = _id;
    }

    /// <summary>
    /// Returns null instead of throwing when selectServer is not listed.
    /// </summary>
    public ServerInfo GetServerInfo()
    {
        ServerInfo server = null;
        serverList.TryGetValue(selectServer, out server);
        return server;
    }

    //账号解绑
    public void AccountRemove()
    {
        // Sent over MJSession; the reply goes to OnAccount, which runs ReLogin when it reports
        // success.
        Launch.MJSession.Send(
            make_Af153_AccountRemove.Make(
                PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID,
                Singleton<Account_FastLogin>.Instance.GetFastLoginPlatformName()));
    }
    /// <summary>
    /// Same lookup as GetServerInfo() but for any id; null when the id is absent.
    /// </summary>
    public ServerInfo GetServerInfo(int id)
    {
        ServerInfo server = null;
        serverList.TryGetValue(id, out server);
        return server;
    }

    #endregion

    #region private methods
    /// <summary>
    /// Reached from EnterGameResult only when no player is loaded yet. SaveLastLogin also logs out
    /// MJSession before the role list is requested.
    /// </summary>
    private void OnEnter()
    {
        SaveLastLogin(selectServer);
        PluginSingleton<PlayerInforMgr>.Instance.Send_RequireRoleList();
    }

    /// <summary>
    /// Resets per-player state in many managers and broadcasts ClearPlayerCache, so a new login
    /// does not show data from the previous account; it also resets Session.encryptCopde to 0.
    /// </summary>
    private void ClearPlayerCache() {
        PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo = new GuardianInfo();
        CardTeamMgr.unlockCheer.Clear();
        Singleton<WorldBossMgr>.Instance.Reset();
        Singleton<SkyArenaMgr>.Instance.initWinNum = false;
        CardStarLang.InitWin = false;
        PluginSingleton<PlayerInforMgr>.Instance.playerInfo = new PlayerInfo();
        Session.encryptCopde = 0;
        PluginSingleton<GuildMgr>.Instance.guildInfo = new GuildInfo();
        Singleton<ChatMgr>.Instance.ClearChatData();
        PluginSingleton<GuildTDMgr>.Instance.ClearPlayerCache();
        Singleton<GameGuideMgr>.Instance.SetGuideData(0, string.Empty, string.Empty);
        PluginSingleton<FriendMercenaryMgr>.Instance.rewardList.Clear();
        WinMsg.SendMsg(WinMsgType.ClearPlayerCache);
        PluginSingleton<GuardianMgr>.Instance.ClearCached();
        PluginSingleton<MazeMgr>.Instance.ClearCached();
    }

    /// <summary>
    /// The message key is the kick reason's enum name, and confirming the prompt quits the
    /// application.
    /// </summary>
    void OnKickout(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_Kickout.data _result = _msg.GetPacketData<c2g.S_Kickout.data>();
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(_result.ko.ToString()), Application.Quit, null);
    }
    void EnterGameResult(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_EnterGame.data _result = _msg.GetPacketData<c2g.S_EnterGame.data>();
        // Clears the one-shot socket-error prompt from LoginSever, since a reply has arrived.
        Launch.session.onSocketError.Clear();
        switch (_result.result)
        {
            case core.ProtoEnum.LoginResult.Succeed:
                // While the session holds waiting packets, it hands them to EnterGamePackage and
                // returns without OnEnter; bag data is requested only if a player is already
                // loaded and the timestamp check is on.
                if (Launch.session.WaitCount > 0)
                {
                    Launch.session.EnterGamePackage();
                    if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id != 0 && PluginSingleton<VersionMgr>.Instance.useTimestampCheck) {
                        PluginSingleton<GameSettingMgr>.Instance.SendRequestClientData(GameSettingMgr.eGameSetting.Bag);
                    }
                    return;
                }
                // Player id 0, as left by ClearPlayerCache, means this is the first entry, so
                // OnEnter records the server and asks for roles.
                if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id == 0)
                {
                    OnEnter();
                }
                break;
            // Shows the queue position, and cancelling ends the reconnect retry.
            case core.ProtoEnum.LoginResult.enter_queue:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("QueueNumber", _result.enterLevel), string.Empty,
                    "$CacelLogin", null, PluginSingleton<ReConnectTimer>.Instance.EndRetry);
                break;
            // Any other result drops queued packets and credentials. A third-party verify failure
            // also switches loginStyle so the next Login goes through ReLogin.
            default:
                Launch.session.ClearSendPackage();
                ClearLoginCache();
                if (_result.result == core.ProtoEnum.LoginResult.fail_thirdPlat_VerifyFaild)
                {
                    Singleton<Account_ThirdPlatform>.Instance.reLoginStyle = 1;
                    loginStyle = LoginStyle.ReloginSDK;
                }
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(_result.result.ToString()),
                    PluginSingleton<ReConnectTimer>.Instance.EndRetry, null);
                break;
        }
    }

    /// <summary>
    /// The reply is sorted by ascending id, so newestServerId ends as the highest id kept.
    /// </summary>
    void OnGetSeverListResult(CrystalNetClient.NetworkPacket _msg)
    {
        DebugLog.AddLog("OnGetSeverListResult");
        c2a.R_ServerList.data _result = _msg.GetPacketData<c2a.R_ServerList.data>();
        _result.servers.Sort(Compare);
        serverList.Clear();
        newestServerId = 0;
        serverPages.Clear();
        List<ServerInfo> pageServers = new List<ServerInfo>();
        foreach (core.ServerInfo.data si in _result.servers)
        {
            ServerInfo info = new ServerInfo();
            // Korean id split: with krKaKao only ids of 1000 and above are kept, otherwise only
            // ids below 1000. For example, ids 5, 999, 1000 and 1003 with krKaKao leave {1000,
            // 1003} and newest 1003; this path fills no pages.
            if (PluginSingleton<VersionMgr>.Instance.krServerIDShowType) {
                if (PluginSingleton<VersionMgr>.Instance.krKaKao) {
                    if (si.id >= 1000)
                    {
                        info.SetData(si);
                        serverList[info.id] = info;
                        newestServerId = info.id;
                    }
                }
                else {
                    if (si.id < 1000)
                    {
                        info.SetData(si);
                        serverList[info.id] = info;
                        newestServerId = info.id;
                    }
                }
            }
            else {
                info.SetData(si);
                serverList[info.id] = info;
                newestServerId = info.id;

                pageServers.Add(info);
                // Each full page is copied before the buffer is cleared, so stored pages do not
                // share the buffer.
                if (pageServers.Count >= PAGE_COUNT)
                {
                    serverPages.Add(new List<ServerInfo>(pageServers));
                    pageServers.Clear();
                }
            }
        }
        // Stores the last partial page, for example the 3 servers left over from 23.
        if (pageServers.Count > 0)
        {
            serverPages.Add(new List<ServerInfo>(pageServers));
            pageServers.Clear();
        }

        recommentServerList = _result.recommendServerIDs;

        ResetLastLoginServer();

        // Test mode replaces the list built above: GetSeverListFromThirdPlatForm clears serverList
        // and rebuilds it from ThirdServerListMgr.
        if (PluginSingleton<VersionMgr>.Instance.thirdplatformserverlisttest) {
            string serverConfig = GameMessage.GetLang("entestserverList");
            if (!string.IsNullOrEmpty(serverConfig))
            {
                PluginSingleton<ThirdServerListMgr>.Instance.Init(serverConfig);
            }
            Singleton<LoginMgr>.Instance.GetSeverListFromThirdPlatForm();
        }
    }

    /// <summary>
    /// Rebuilds the list from ThirdServerListMgr without sorting, so newestServerId is the id
    /// enumerated last, not necessarily the highest. Dictionary.Add throws ArgumentException if two
    /// entries share an id.
    /// </summary>
    public void GetSeverListFromThirdPlatForm()
    {
        DebugLog.AddLog("OnGetSeverListResult");
        serverList.Clear();
        newestServerId = 0;
        ICollection keyColl = PluginSingleton<ThirdServerListMgr>.Instance.crystalServerList.Keys;
        serverPages.Clear();
        List<ServerInfo> pageServers = new List<ServerInfo>();
        foreach (int key in keyColl)
        {
            int id = PluginSingleton<ThirdServerListMgr>.Instance.crystalServerList[key].id;
            ServerInfo info = PluginSingleton<ThirdServerListMgr>.Instance.crystalServerList[key];
            newestServerId = id;
            serverList.Add(id,info);
            pageServers.Add(info);
            if (pageServers.Count >= PAGE_COUNT)
            {
                serverPages.Add(new List<ServerInfo>(pageServers));
                pageServers.Clear();
            }
        }
        if (pageServers.Count > 0)
        {
            serverPages.Add(new List<ServerInfo>(pageServers));
            pageServers.Clear();
        }
        ResetLastLoginServer();
    }

    /// <summary>
    /// Ascending by id, used to sort the raw server list.
    /// </summary>
    private int Compare(core.ServerInfo.data t1, core.ServerInfo.data t2)
    {
        return t1.id.CompareTo(t2.id);
    }

    /// <summary>
    /// Returns null when no recommendation text exists. Entries are split on ';', and zero,
    /// unparsable or unlisted ids are skipped, as are servers whose status is neither New nor Good.
    /// For example "12; 7;x" gives [12, 7] when both are listed as New or Good.
    /// </summary>
    public List<int> GetRecommentServerId()
    {
        if (recommentServerList == null) return null;
        string[] serverIdStrs = recommentServerList.Trim().Split(new char[] { ';' });
        List<int> serverIds = new List<int>();
        foreach (string serverIdStr in serverIdStrs)
        {
            int serverId = 0;
            int.TryParse(serverIdStr.Trim(), out serverId);
            if (Equals(serverId, 0)) continue;

            ServerInfo server = GetServerInfo(serverId);
            if (Equals(server, null)) continue;

            if (Equals(server.status, ServerStatus.New) || Equals(server.status, ServerStatus.Good))
            {
                serverIds.Add(serverId);
            }
        }
        return serverIds;
    }

    /// <summary>
    /// With nothing saved, the recommended list seeds the history: the first id, then the remaining
    /// ids in reverse. For example [3,5,8,9] gives "3,9,8,5". If that is empty too, newestServerId
    /// is returned twice.
    /// </summary>
    private List<int> GetLastLoginServerIdList()
    {
        string lastServerInfoString = LocalSave.GetString(LocalKey_LastServerId);
        List<int> serverIdList = new List<int>();

        List<int> recommentServer = GetRecommentServerId();

        // With a third-party server list, its enRecommentLast list replaces the parsed
        // recommendations.
        if (PluginSingleton<VersionMgr>.Instance.thirdplatformserverlist)
        {
            recommentServer = PluginSingleton<ThirdServerListMgr>.Instance.enRecommentLast;
        }

        if (string.IsNullOrEmpty(lastServerInfoString))
        {
            if (recommentServer.Count > 0) {
                lastServerInfoString = recommentServer[0].ToString();
                for (int i = 1; i < recommentServer.Count; i++) {
                    lastServerInfoString = lastServerInfoString + "," + recommentServer[recommentServer.Count - i - 1].ToString();
                }
            }
        }
        if (!string.IsNullOrEmpty(lastServerInfoString))
        {
            // int.Parse throws FormatException if the stored text has an empty or non-numeric
            // entry.
            foreach (string idStr in lastServerInfoString.Split(new char[] { ',' }))
            {
                serverIdList.Add(int.Parse(idStr));
            }
        }
        else
        {
            serverIdList.Add(newestServerId);
            serverIdList.Add(newestServerId);
        }
        return serverIdList;
    }

    /// <summary>
    /// Broadcast handler; the arguments are ignored.
    /// </summary>
    void OnGetSeverListFromThirdPlatForm(object[] _objs)
    {
        GetSeverListFromThirdPlatForm();
    }

    // 保存登录记录
    public void SaveLastLogin(int _id)
    {
        // History keeps the latest login last. A known id is moved to the end, and a new id is
        // appended with one oldest entry dropped when more than two remain. For example [4,7] plus
        // 9 gives [7,9], and [4,7] plus 4 gives [7,4]. The result is saved and MJSession is logged
        // out.
        List<int> lastLoginIdList = GetLastLoginServerIdList();
        if (lastLoginIdList.Contains(_id))
        {
            lastLoginIdList.Remove(_id);
            lastLoginIdList.Add(_id);
        }
        else
        {
            lastLoginIdList.Add(_id);
            if (lastLoginIdList.Count > 2)
            {
                lastLoginIdList.RemoveAt(0);
            }
        }
        List<string> tmp = new List<string>();
        for (int i = 0; i < lastLoginIdList.Count; i++)
        {
            tmp.Add(lastLoginIdList[i].ToString());
        }
        LocalSave.SetString(LocalKey_LastServerId, string.Join(",", tmp.ToArray()));

        // 断开与网管服务器的连接
        Launch.MJSession.Logout();
    }

    /// <summary>
    /// 移除过期的服务器，并获取最近登录的服务器
    /// </summary>
    private void ResetLastLoginServer()
    {
        // Stored history has the newest last, and Insert(0) reverses it. For example saved "4,7"
        // with both listed gives last [7,4]; unlisted ids are dropped.
        last.Clear();

        List<int> lastLoginIdList = GetLastLoginServerIdList();
        foreach (int serverId in lastLoginIdList)
        {
            if (serverList.ContainsKey(serverId))
                last.Insert(0, serverId);
        }

        List<int> serverIdList = new List<int>();
        if (serverList.Count > 0)
        {
            foreach (ServerInfo info in serverList.Values)
            {
                // Collects every listed id in reverse enumeration order, used as filler below.
                serverIdList.Insert(0, info.id);
            }
        }

        // With fewer than two recent servers, the full id list is appended twice. For example only
        // 7 recent among servers 4, 7 and 9 gives [7,9,7,4,9,7,4].
        if (last.Count < 2)
        {
            last.AddRange(serverIdList);
            last.AddRange(serverIdList);
        }

        // Preselects last[0] only on the login screen; an empty server list leaves last empty and
        // shows nothing.
        if (StageMgr.Instance.GameScene == GameStage.LoginScreen && last.Count >= 1)
        {
            ShowSelectSever(serverList[last[0]]);
        }
    }

    /// <summary>
    /// Reply to AccountRemove: on success the identity is cleared and the SDK login is repeated;
    /// otherwise the error name is shown.
    /// </summary>
    void OnAccount(CrystalNetClient.NetworkPacket _msg){
        c2a.R_AccountRemove.data _result = _msg.GetPacketData<c2a.R_AccountRemove.data>();
        if (!Equals(_result.ret, core.ProtoEnum.GeneralErrorResult.general_success)) {
            GameMessage.ShowMessage(_result.ret.ToString());
        } else {
            ReLogin();
            GameMessage.ShowMessage("ClearUserInfo");
        }
    }
    /// <summary>
    /// Every known platform is reset to unbound before the reply fills in its accounts, so
    /// platforms missing from the reply read as unbound. If any account is bound, fast-login info
    /// is requested, and OnFastLoginInfo handles the reply.
    /// </summary>
    void OnGetAccountBindInfo(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_QueryAccountBindInfo.data _result = _msg.GetPacketData<c2a.R_QueryAccountBindInfo.data>();
        bindInfoMap.Clear();

        for (int i = 0; i < ThirdPlatformMgr.platforms.Length; i++)
        {
            bindInfoMap[ThirdPlatformMgr.platforms[i]] = string.Empty;
        }
        for (int i = 0; i < _result.info.Count; i++)
        {
            bindInfoMap[_result.info[i].platform] = _result.info[i].account;
        }
        if (Singleton<LoginMgr>.Instance.HasBinded) {
            Singleton<LoginMgr>.Instance.Send_Af162_FastLoginInfo(PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID);
        }
    }

    /// <summary>
    /// The map is updated and the task system notified only on success; the result message is shown
    /// either way.
    /// </summary>
    void OnAccountBind(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_AccountBind.data _result = _msg.GetPacketData<c2a.R_AccountBind.data>();
        if (Equals(_result.result, core.ProtoEnum.AccountBind.successful))
        {
            bindInfoMap[_result.platfrom] = _result.bindaccount;
            Singleton<TaskMgr>.Instance.Send_C1323_NotifyAccountBinding();
        }
        GameMessage.ShowMessage(_result.result.ToString());
    }

    /// <summary>
    /// On success the platform is marked unbound; the result message is shown either way.
    /// </summary>
    void OnAccountUnbind(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_AccountUnbind.data _result = _msg.GetPacketData<c2a.R_AccountUnbind.data>();
        if (Equals(_result.result, core.ProtoEnum.AccountBind.successful))
        {
            bindInfoMap[_result.platfrom] = string.Empty;
        }
        GameMessage.ShowMessage(_result.result.ToString());
    }

    /// <summary>
    /// On success the next Login uses ReloginSDK with the new device id, and a logout is sent to
    /// the game session.
    /// </summary>
    void OnSwitchAccount(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_SwitchBindAccount.data _result = _msg.GetPacketData<c2a.R_SwitchBindAccount.data>();
        if (_result.result == core.ProtoEnum.AccountBind.successful)
        {
            loginStyle = LoginStyle.ReloginSDK;
            ThirdPlatformMgr.IdentificationCode = _result.deviceid;

            Launch.session.Send(make_C0152_Logout.Make());
        }
        else {
            GameMessage.ShowMessage(_result.result.ToString());
        }
    }

    /// <summary>
    /// A successful check stores the returned token both as the identification code and as the
    /// logged-in device id.
    /// </summary>
    void OnFastLoginCheck(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_FastLoginCheck.data _result = _msg.GetPacketData<c2a.R_FastLoginCheck.data>();
        if (_result.success) {
            ThirdPlatformMgr.IdentificationCode = _result.token;
            PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID = _result.token;
        }
    }

    /// <summary>
    /// Same token handling as the fast-login check.
    /// </summary>
    void OnFastLoginClose(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_FastLoginClose.data _result = _msg.GetPacketData<c2a.R_FastLoginClose.data>();
        if (_result.success) {
            ThirdPlatformMgr.IdentificationCode = _result.token;
            PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID = _result.token;
        }
    }

    void OnFastLoginInfo(CrystalNetClient.NetworkPacket _msg) {
        c2a.R_FastLoginInfo.data _result = _msg.GetPacketData<c2a.R_FastLoginInfo.data>();
        togValue = _result.isOpen;
    }

    //为了SDK存储的GameInfo
    public void ChangeNewGameInfo()
    {
        // Builds a new identification code by hashing the old one with a time-based hash and keeps
        // at most the last 40 characters; a 64-character hash keeps index 24 onward. Then it sets
        // ReloginSDK and logs out.
        Singleton<LoginMgr>.Instance.loginStyle = LoginStyle.ReloginSDK;
        string _oldGameID = ThirdPlatformMgr.IdentificationCode;
        string newGameID = Converter.getSHA256Hash(_oldGameID + Converter.getMD5Hash(DateTime.Now.ToLongTimeString()) + Converter.getMD5Hash(_oldGameID + "5AC9CC5A"));
        ThirdPlatformMgr.IdentificationCode = newGameID.Substring(Mathf.Max(0, newGameID.Length - 40), Mathf.Min(40, newGameID.Length));

        Launch.session.Send(make_C0152_Logout.Make());
    }

    #endregion

    #region 网络消息
    public void Send_RequireEnterGame(string _username, long _uid, string _sessionCode, string _denvo, string _os, string _platform,
        string _version, string _device)
    {
        // selectServer is appended here, so LoginSever or DebugLoginSever must have set it first.
        Launch.session.Send(make_C0200_EnterGame.Make(_username, _uid, _sessionCode, _denvo, _os, _platform, _version, _device, selectServer));
    }

    public void EnterGame()
    {
        // Sends the credentials stored by GetToken plus device, OS, platform and version details.
        Send_RequireEnterGame(userName, userId, sessionCode,
            PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID,
            SystemInfo.operatingSystem, PluginSingleton<ThirdPlatformMgr>.Instance.GetCurThirdPlatformType().ToString(),
            PluginSingleton<VersionMgr>.Instance.version, PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceName());
    }

    /// <summary>
    /// 发送请求服务器列表
    /// </summary>
    public void Send_RequireSeverList()
    {
        // Goes over MJSession rather than the game session; the reply reaches
        // OnGetSeverListResult.
        Launch.MJSession.Send(make_Af100_ServerList.Make());
    }

    /// <summary>
    /// 发送帐户迁入
    /// </summary>
    public void Send_AccountMoveIn(string _password)
    {
        string UDID = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
        string _account = LocalSave.GetString("TestAcount");
        // The account name is the saved "TestAcount" text with the device identifier appended.
        _account = _account + UDID;
        Launch.MJSession.Send(make_Af152_AccountMoveIn.Make(_account, _password));
    }

    public void Send_AccountBindInfo()
    {
        // The reply goes to OnGetAccountBindInfo.
        Launch.MJSession.Send(make_Af157_QueryAccountBindInfo.Make(PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID));
    }

    public void Send_AccountUnbind(string _platform)
    {
        // The reply goes to OnAccountUnbind.
        Launch.MJSession.Send(make_Af159_AccountUnbind.Make(PluginSingleton<ThirdPlatformMgr>.Instance.loginedDeviceID, _platform));
    }

    public void Send_SwitchAccount(string _platform, List<string> _params)
    {
        // The reply goes to OnSwitchAccount.
        Launch.MJSession.Send(make_Af15a_SwitchBindAccount.Make(_platform, _params));
    }

    public void Send_Af161_FastLoginCheck(string _token) {
        // The reply goes to OnFastLoginCheck.
        Launch.MJSession.Send(make_Af161_FastLoginCheck.Make(_token));
    }

    public void Send_Af163_FastLoginClose(string _token, string _newToken)
    {
        // The reply goes to OnFastLoginClose.
        Launch.MJSession.Send(make_Af163_FastLoginClose.Make(_token, _newToken));
    }

    public void Send_Af162_FastLoginInfo(string _token) {
        // The reply goes to OnFastLoginInfo.
        Launch.MJSession.Send(make_Af162_FastLoginInfo.Make(_token));
    }

    #endregion

    #region 服务器信息

    /// <summary>
    /// Returns an empty string for unlisted ids instead of throwing.
    /// </summary>
    public string GetServerName(int serverId)
    {
        if (!serverList.ContainsKey(serverId))
        {
            return string.Empty;
        }

        return serverList[serverId].name;
    }

    /// <summary>
    /// Returns an empty string for unlisted ids.
    /// </summary>
    public string GetServerNumber(int serverId)
    {
        if (!serverList.ContainsKey(serverId))
        {
            return string.Empty;
        }

        return serverList[serverId].number;
    }

    public string GetIdAndServerName(int serverId)
    {
        if (!serverList.ContainsKey(serverId))
        {
            return string.Empty;
        }
        // Formats as number, a space, then name, for example "12 Alpha".
        return serverList[serverId].number + " " + serverList[serverId].name;
    }
    #endregion
}
