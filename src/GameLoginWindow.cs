/*
 * Login screen showing the chosen server, the current account and a drop-down list of saved
 * accounts, with buttons to log in, log in again, change server or play a CG. ShowSelectSever
 * stores the server id that ConfirmLoginSever later uses. ConfirmLoginSever either starts a
 * session or, once a session code exists, logs into that server and closes the window. Each login
 * acknowledgment rebuilds the account list from Account_MJ, and rows call back into the window
 * instance to select, delete or log in again.
 */
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

//游戏登录界面
public class GameLoginWindow : BaseWindowWrapper<GameLoginWindow>
{
    /// <summary>
    /// One row of the account list, created from userPrefab; parent is the row's root object,
    /// destroyed when the list is rebuilt or the account is deleted.
    /// </summary>
    public class UIUserGroup : UIGroup
    {
        public UILabelEx userName;
        public UIButton clearAccount;

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            // Adds the trigger to the row root if it is missing, so the whole row is clickable.
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
            userName = _parent.GetChildControl<UILabelEx>("Lbl_Content");
            clearAccount = _parent.GetChildControl<UIButton>("Btn_Clear");
        }

        public void SetGroupValue(string _name, bool _useClose)
        {
            parent.SetActive(true);
            userName.text = _name;
            clearAccount.gameObject.SetActive(_useClose);
            // EventDelegate.Set replaces earlier handlers, so calling this again on a row does not
            // stack clicks. The clear handler is bound even on the extra row, where its button is
            // hidden.
            EventDelegate.Set(clearAccount.onClick, () =>
            {
                BaseWindowWrapper<GameLoginWindow>.instance.DeleteUser(_name);
            });
            // _useClose true marks a saved account, and clicking selects it. false marks the extra
            // "another account" row, whose click starts ReLogin instead.
            if (_useClose)
            {
                EventDelegate.Set(groupButton.onClick, () =>
                {
                    BaseWindowWrapper<GameLoginWindow>.instance.SelectUser(_name);
                });
            }
            else
            {
                EventDelegate.Set(groupButton.onClick, () =>
                {
                    BaseWindowWrapper<GameLoginWindow>.instance.ReLogin();
                });
            }
        }
    }

    UIButton buttonLogin;
    UIButton btnPlayCG;
    UIButton buttonReLogin;
    UIButton buttonAccount;
    UIButton buttonEnterGame;
    UIButton buttonChange;
    UILabelEx userName;
    UILabelEx serverName;
    UILabelEx recommend;
    UILabelEx currentAccount;
    TweenAlpha listPanel;
    UITable listTable;

    UISprite userBg;
    /// <summary>
    /// Keyed by account name, plus the localized AnotherAccountLogin text for the extra row. An
    /// account named exactly like that text makes Dictionary.Add throw during RefreshUserList.
    /// </summary>
    Dictionary<string, UIUserGroup> userList = new Dictionary<string, UIUserGroup>();	//已登入的账号
    GameObject userPrefab;

    GameObject thirdBg;

    /// <summary>
    /// Key into LoginMgr.serverList; it stays 0 until ShowSelectSever sets it.
    /// </summary>
    int serverID;

    protected override void OnInitCfg()
    {
        base.OnInitCfg();
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonLogin = uiPrefab.GetChildControl<UIButtonEx>("Btn_Login");
        EventDelegate.Set(buttonLogin.onClick, ConfirmLoginSever);
        buttonReLogin = uiPrefab.GetChildControl<UIButtonEx>("Btn_ReLogin");
        EventDelegate.Set(buttonReLogin.onClick, ReLogin);

        // The re-login button is hidden when krKaKao is set; the list's extra row still calls
        // ReLogin.
        if(PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
            buttonReLogin.gameObject.SetActive(false);
        }

        btnPlayCG = uiPrefab.GetChildControl<UIButtonEx>("Btn_PlayCG");
        EventDelegate.Set(btnPlayCG.onClick, OnPlayCG);

        if(Launch.SupportCG())
        {
            btnPlayCG.gameObject.SetActive(true);
        }
        else
        {
            btnPlayCG.gameObject.SetActive(false);
        }

        buttonAccount = uiPrefab.GetChildControl<UIButtonEx>("Spt_Current");
        buttonChange = uiPrefab.GetChildControl<UIButton>("Btn_ChangeSever");
        userName = uiPrefab.GetChildControl<UILabelEx>("Lbl_CurrentUser");
        serverName = uiPrefab.GetChildControl<UILabelEx>("Lbl_ServerName");
        recommend = uiPrefab.GetChildControl<UILabelEx>("Lbl_Status");
        currentAccount = uiPrefab.GetChildControl<UILabelEx>("Lbl_CurrentAccount");
        listPanel = uiPrefab.GetChildControl<TweenAlpha>("Spt_ListBg");
        listPanel.ResetToBeginning();
        listTable = uiPrefab.GetChildControl<UITable>("Spt_ListBg/UIGrid");
        // After every reposition, ResizeBg sets the background height to fit the rows.
        listTable.onReposition = ResizeBg;
        userBg = uiPrefab.GetChildControl<UISprite>("Spt_ListBg/Spt_Bg");
        thirdBg = uiPrefab.GetChildControl<Transform>("Spt_Bg").gameObject;
        userPrefab = uiPrefab.GetChildControl<Transform>("Spt_ListBg/Container_User").gameObject;

        serverName.text = string.Empty;
        recommend.text = string.Empty;

        // On a third-party platform the account controls are hidden and a separate background is
        // shown instead.
        if (PluginSingleton<ThirdPlatformMgr>.Instance.IsThirdPlatform())
        {
            this.buttonAccount.gameObject.SetActive(false);
            this.userName.gameObject.SetActive(false);
            this.currentAccount.gameObject.SetActive(false);
            thirdBg.gameObject.SetActive(true);
        }
        else
        {
            this.buttonAccount.gameObject.SetActive(true);
            this.userName.gameObject.SetActive(true);
            this.currentAccount.gameObject.SetActive(true);
            thirdBg.gameObject.SetActive(false);
        }

        EventDelegate.Set(buttonChange.onClick, SeverListWindow.Open);
    }

    /// <summary>
    /// 打开之前初始化
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Each login acknowledgment rebuilds the account list; the handler is removed in
        // OnPreClose.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)NetMessageClass.ksMsgC2SAndS2C, (ushort)ksMsgID.msgLogin_S2C_Ack, OnReceiverLoginResult, false);

        // The same flag is checked again in OnPreClose, so registering and unregistering stay
        // paired.
        if (PluginSingleton<VersionMgr>.Instance.enFaceBook)
        {
            WinMsg.RegisterMsg(WinMsgType.onFacebookGetID, OnGetFacebookIDCallBack);
        }
        
    }

    /// <summary>
    /// 弹出窗口吗？
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
    }

    /// <summary>
    /// 关闭窗口之前，清理
    /// </summary>
    protected override void OnPreClose()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)NetMessageClass.ksMsgC2SAndS2C, (ushort)ksMsgID.msgLogin_S2C_Ack, OnReceiverLoginResult);
        if (PluginSingleton<VersionMgr>.Instance.enFaceBook)
        {
            WinMsg.UnregisterMsg(WinMsgType.onFacebookGetID, OnGetFacebookIDCallBack);
        }
        base.OnPreClose();
    }

    /// <summary>
    /// 清理
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        // Rows are children of the table. Destroying them and clearing the map leaves
        // RefreshUserList to rebuild from scratch.
        foreach (UIUserGroup group in userList.Values)
        {
            UnityEngineExtends.Destroy(group.parent);
        }
        userList.Clear();
    }

    /// <summary>
    /// 刷新账户列表
    /// </summary>
    void RefreshUserList()
    {
        foreach (UIUserGroup group in userList.Values)
        {
            UnityEngineExtends.Destroy(group.parent);
        }

        // Copies the keys first, so the loop works on a snapshot of the saved accounts.
        List<string> userNameList = new List<string>(Singleton<Account_MJ>.Instance.accountList.Keys);
        UIUserGroup userGroup;

        userList.Clear();
        for (int i = 0; i < userNameList.Count; i++)
        {
            userGroup = new UIUserGroup();
            userGroup.InitGroup(NGUITools.AddChild(listTable.gameObject, userPrefab));
            userGroup.SetGroupValue(userNameList[i], true);
            userList.Add(userNameList[i], userGroup);
        }

        // The extra row is added after all saved accounts. repositionNow then makes the table lay
        // the rows out again, which triggers ResizeBg.
        userGroup = new UIUserGroup();
        userGroup.InitGroup(NGUITools.AddChild(listTable.gameObject, userPrefab));
        userGroup.SetGroupValue(GameMessage.GetLang("AnotherAccountLogin"), false);
        userList.Add(GameMessage.GetLang("AnotherAccountLogin"), userGroup);
        listTable.repositionNow = true;
    }

    void ResizeBg()
    {
        // Height comes from the bounds of all widgets under the table, so it shrinks when a row is
        // removed.
        userBg.height = (int)NGUIMath.CalculateRelativeWidgetBounds(listTable.transform).size.y;
    }

    /// <summary>
    /// 移除账号
    /// </summary>
    /// <param name="_name"></param>
    private void DeleteUser(string _name)
    {
        // The row is looked up by name after the account store has already deleted it; a name
        // missing from userList throws KeyNotFoundException.
        Singleton<Account_MJ>.Instance.DeleteUser(_name);
        UnityEngineExtends.Destroy(userList[_name].parent);
        userList.Remove(_name);
        listTable.repositionNow = true;
        //切换账户
        if (userList.Count > 1 && userName.text == _name)
        {
            foreach (string key in userList.Keys)
            {
                SelectUser(key);
                break;
            }
        }
    }

    void ReLogin()
    {
        Singleton<Account_ThirdPlatform>.Instance.reLoginStyle = 1;
        // Closes the account list before handing over to LoginMgr.
        listPanel.PlayReverse();
        Singleton<LoginMgr>.Instance.ReLogin();
    }

    void OnPlayCG()
    {
        Launch.PlayCG();
    }

    /// <summary>
    /// 改变账户
    /// </summary>
    /// <param name="_name"></param>
    private void SelectUser(string _name)
    {
        listPanel.PlayReverse();
        // Choosing the account already shown only closes the list. Otherwise the stored password
        // for that name is loaded and ConfirmLogin runs; a name missing from accountList throws.
        if (userName.text == _name)
        {
            return;
        }
        userName.text = _name;
        Singleton<Account_MJ>.Instance.MJUser = _name;
        Singleton<Account_MJ>.Instance.MJPsw = Singleton<Account_MJ>.Instance.accountList[_name];
        Singleton<Account_MJ>.Instance.ConfirmLogin();
    }

    /// <summary>
    /// 确认登入选中的服务器
    /// </summary>
    private void ConfirmLoginSever()
    {
        // Any exception, from LoginMgr or the server lookup, falls back to ReLogin.
        try
        {
            // Without a session code the click starts login instead of entering a server, and a
            // later call retries.
            if (string.IsNullOrEmpty(Singleton<LoginMgr>.Instance.GetSessionCode()))
            {
                Singleton<LoginMgr>.Instance.StartLogin();
            }
            else
            {
                ServerInfo info = Singleton<LoginMgr>.Instance.serverList[serverID];
                // A server under maintenance blocks entry. If its open time is still ahead of the
                // server clock, the prompt includes that time; otherwise a general maintenance
                // text is shown.
                if (info.status == ServerStatus.EnabledMaintaining)
                {
                    if (info.openTime > PluginSingleton<VersionMgr>.Instance.serverNow)
                    {
                        // The default is a month-day-hour-minute format; the globalTimeFormat flag
                        // replaces it with TimeUtil's area-based format.
                        string timeString = info.openTime.ToString("MM月dd日HH时mm分");
                        if (PluginSingleton<VersionMgr>.Instance.globalTimeFormat)
                        {
                            timeString = TimeUtil.GetFullTimeStringByArea(info.openTime, GameMessage.GetLang("AREAKEY"));
                        }
                        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("ServerMaintaining", timeString), null, null, false);
                    }
                    else
                    {
                        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("$maintenance"), null, null, false);
                    }
                    return;
                }
                Singleton<LoginMgr>.Instance.LoginSever(serverID);
                // The report carries the third-party user id, the LoginMgr user id, the server id
                // and the server name after a leading 4.
                string debugMsg = string.Format("4;{0};{1};{2};{3}", Singleton<Account_ThirdPlatform>.Instance.UserID, Singleton<LoginMgr>.Instance.userId, serverID, info.name);
                PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(debugMsg);
                DoClose();
            }
        }
        catch
        {
            ReLogin();
        }
    }

    /// <summary>
    /// 选中服务器后显示并记录ID
    /// </summary>
    public void ShowSelectSever(ServerInfo sever)
    {
        userName.text = Singleton<Account_MJ>.Instance.MJUser;
        // Shows the number and name separated by spaces, and keeps sever.id for ConfirmLoginSever.
        serverName.text = sever.number + "       " + sever.name;
        recommend.text = SeverListWindow.GetServerLoadStateDesc(sever.load);
        serverID = sever.id;
    }

    /// <summary>
    /// 收到msgLogin_Ack
    /// </summary>
    /// <param name="_msg"></param>
    void OnReceiverLoginResult(NetworkPacket _msg)
    {
        RefreshUserList();
    }

    /// <summary>
    /// Facebook获取openID
    /// </summary>
    public void OnGetFacebookIDCallBack(object[] _objs)
    {
        ConfirmLoginSever();
    }

}
