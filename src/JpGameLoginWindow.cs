/*
 * Login screen showing the selected server, a drop-down list of saved accounts, and buttons to
 * change server, move an account in, or enter the server. ShowSelectSever stores the chosen server
 * id, and ConfirmLoginSever later uses it to look up that server in the login manager's list.
 * RefreshUserList builds one row per saved account plus a final row that triggers re-login. Each
 * row calls back into DeleteUser, SelectUser or ReLogin through the static instance. The userList
 * dictionary holds the row objects, which are destroyed on refresh, on delete and on close.
 */
using System.Collections.Generic;
using UnityEngine;

public class JpGameLoginWindow : BaseWindowWrapper<JpGameLoginWindow>
{
    /// <summary>
    /// Local save key that RightProtectWindow sets to true when its confirm button is pressed.
    /// </summary>
    public const string KEY_COPYRIGHT = "JP_COPYRIGHT_SHOWED";

    private UIButton buttonLogin;
    private UIButton buttonUser;
    private UIButton buttonReLogin;
    private UIButton buttonAccount;
    private UIButton buttonEnterGame;
    private UIButton buttonChange;
    private UILabelEx userName;
    private UILabelEx serverName;
    private UILabelEx recommend;

    private TweenAlpha listPanel;
    private UITable listTable;
    private UISprite userBg;
    private GameObject userPrefab;
    /// <summary>
    /// Id of the server last passed to ShowSelectSever; it stays 0 until that method runs.
    /// </summary>
    private int serverID;

    private Dictionary<string, UIUserGroup> userList = new Dictionary<string, UIUserGroup>();

    protected override void OnInitCfg()
    {
        base.OnInitCfg();
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        buttonLogin = uiPrefab.GetChildControl<UIButtonEx>("Btn_Login");
        EventDelegate.Set(buttonLogin.onClick, ConfirmLoginSever);
        buttonUser = uiPrefab.GetChildControl<UIButtonEx>("Btn_User");


        EventDelegate.Set(buttonUser.onClick, User);
        buttonUser.gameObject.SetActive(false);

        buttonChange = uiPrefab.GetChildControl<UIButton>("Btn_ChangeSever");

        userName = uiPrefab.GetChildControl<UILabelEx>("Lbl_CurrentUser");
        serverName = uiPrefab.GetChildControl<UILabelEx>("Lbl_ServerName");
        recommend = uiPrefab.GetChildControl<UILabelEx>("Lbl_Status");

        listPanel = uiPrefab.GetChildControl<TweenAlpha>("Spt_ListBg");
        // Resetting here gives the later PlayReverse calls in SelectUser and ReLogin a known
        // starting point.
        if (listPanel != null)
        {
            listPanel.ResetToBeginning();
        }
        listTable = uiPrefab.GetChildControl<UITable>("Spt_ListBg/UIGrid");
        if (listTable != null)
        {
            // After every reposition of the table, ResizeBg fits the background sprite to the
            // rows.
            listTable.onReposition = ResizeBg;
        }
        userBg = uiPrefab.GetChildControl<UISprite>("Spt_ListBg/Spt_Bg");

        // Template row that RefreshUserList clones for each entry.
        userPrefab = uiPrefab.GetChildControl<Transform>("Spt_ListBg/Container_User").gameObject;

        serverName.text = string.Empty;
        recommend.text = string.Empty;

        EventDelegate.Set(buttonChange.onClick, SeverListWindow.Open);
        buttonAccount = uiPrefab.GetChildControl<UIButton>("Btn_Account");
        EventDelegate.Set(buttonAccount.onClick, AccountMoveInWindow.Open);

    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

    }

    protected override void OnOpen()
    {
        base.OnOpen();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    protected override void OnClose()
    {
        base.OnClose();

        // Row objects are destroyed before the dictionary is cleared, because clearing only drops
        // the references.
        foreach (var userGroup in userList.Values)
        {
            userGroup.parent.Destroy();
        }
        userList.Clear();
    }

    private void RefreshUserList()
    {
        foreach (var userGroup in userList.Values)
        {
            userGroup.parent.Destroy();
        }
        // Copying the keys lets the loop index them. Row order follows the order in which the
        // dictionary enumerates its keys.
        List<string> users = new List<string>(Account_MJ.Instance.accountList.Keys);
        UIUserGroup tempUser = null;
        userList.Clear();

        for (int i = 0; i < users.Count; i++)
        {

            tempUser = new UIUserGroup();
            tempUser.InitGroup(NGUITools.AddChild(listTable.gameObject, userPrefab));
            // true shows the clear button and makes a click select the account. false hides the
            // clear button and makes a click re-login.
            tempUser.SetGroupValue(users[i], true);
            userList.Add(users[i], tempUser);
        }
        tempUser = new UIUserGroup();
        tempUser.InitGroup(NGUITools.AddChild(listTable.gameObject, userPrefab));
        tempUser.SetGroupValue(GameMessage.GetLang("AnotherAccountLogin"), false);
        // The final row is keyed by its localized label. Dictionary.Add throws if that key is
        // already present.
        userList.Add(GameMessage.GetLang("AnotherAccountLogin"), tempUser);

        // Requests a layout pass, which then fires ResizeBg through onReposition.
        listTable.repositionNow = true;
    }

    private void ResizeBg()
    {
        // Background height becomes the vertical size of the table's widget bounds, truncated by
        // the cast. For example, rows spanning 180.7 units give a height of 180.
        userBg.height = (int)NGUIMath.CalculateRelativeWidgetBounds(listTable.transform).size.y;
    }

    private void DeleteUser(string _name)
    {
        // The saved account is removed first, then its row. userList[_name] throws
        // KeyNotFoundException if no row has that name.
        Account_MJ.Instance.DeleteUser(_name);
        userList[_name].parent.Destroy();
        userList.Remove(_name);
        listTable.repositionNow = true;
        // When the current account was deleted, more than one entry means at least one saved account
        // besides the "another account" row; the first key is selected. Dictionary order is not
        // guaranteed, so this may not be the top row.
        if (userList.Count > 1 && userName.text == _name)
        {
            foreach (string key in userList.Keys)
            {
                SelectUser(key);
                break;
            }
        }
    }

    private void ReLogin()
    {
        // Hides the list before handing control to the login manager.
        listPanel.PlayReverse();
        LoginMgr.Instance.ReLogin();
    }

    private void SelectUser(string _name)
    {
        // The list closes even when the already shown name is clicked; in that case nothing else
        // changes.
        listPanel.PlayReverse();
        if (userName.text == _name)
            return;
        userName.text = _name;
        Account_MJ.Instance.MJUser = _name;
        // Takes the password from the saved list. The indexer throws if the name is no longer
        // saved.
        Account_MJ.Instance.MJPsw = Account_MJ.Instance.accountList[_name];
        Account_MJ.Instance.ConfirmLogin();
    }

    private void User()
    {

    }


    private void ConfirmLoginSever()
    {
        // When the version flag is on and the prompt has not been shown before, an SDK config
        // value is parsed. A value below 1000 saves the flag, shows a tooltip whose callback calls
        // this method again, and returns. On that second call the saved flag skips the check.
        // Examples: "800" prompts; "2048" carries on; text that is not a number logs an error and
        // carries on.
        if (PluginSingleton<VersionMgr>.Instance.ruInsufficientMemoryPrompt)
        {
            bool runNoseMemoryPrompt = LocalSave.GetBool("RU_MEMORY_PROMPT");
            int maxMemory = 0;
            var m_maxMemoryStr = PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("22");
            if (!runNoseMemoryPrompt && !string.IsNullOrEmpty(m_maxMemoryStr))
            {
                if (int.TryParse(m_maxMemoryStr, out maxMemory))
                {
                    if (maxMemory < 1000)
                    {
                        LocalSave.SetBool("RU_MEMORY_PROMPT", true);
                        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("InsufficientMemory"), ConfirmLoginSever);
                        return;
                    }
                }
                else
                {
                    Debug.LogError("获取当前最大内存失败");
                }
            }
        }
        // Any exception in the lookup, the login call or DoClose falls through to ReLogin.
        try
        {
            ServerInfo toSever = LoginMgr.Instance.serverList[serverID];

            // A server under maintenance never logs in. If its open time is later than the server
            // clock, the prompt shows that time; otherwise it shows a generic maintenance message.
            if (toSever.status == ServerStatus.Maintain)
            {
                if (toSever.openTime > PluginSingleton<VersionMgr>.Instance.serverNow)
                {
                    BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("ServerMaintaining", toSever.openTime.ToString(GameMessage.GetLang("TimeConversion"))));
                }
                else
                    BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("$maintenance"));
            }
            else
            {
                LoginMgr.Instance.LoginSever(serverID);
                DoClose();
            }
        }
        catch
        {
            // 服务器异常
            LoginMgr.Instance.ReLogin();
        }
    }

    public void ShowSelectSever(ServerInfo sever)
    {
        serverName.text = sever.number + "       " + sever.name;
        if (PluginSingleton<VersionMgr>.Instance.severNumberShowInShortType)
        {
            // In short mode, ids above 1000 drop 1000. For example, 1005 shows as 5, while 1000
            // and 42 are shown unchanged.
            serverName.text = string.Format(GameMessage.GetLang("SERVER_NAME"), sever.id > 1000 ? sever.id - 1000 : sever.id);
        }
        recommend.text = SeverListWindow.GetServerLoadStateDesc(sever.load);
        // Stored last, after the labels are filled, so ConfirmLoginSever looks up this server.
        serverID = sever.id;
    }


    public void OnIsShowNotice(bool _show)
    {

    }

    public static void ShowJpCopyRightPromptSorry()
    {
        // Both buttons of this prompt reopen RightProtectWindow.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("JP_COPYRIGHT_SORRY"),
            GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"),
            () =>
            {
                ShowJpCopyRightPrompt();
            }, () =>
            {
                ShowJpCopyRightPrompt();
            });
    }

    public static void ShowJpCopyRightPrompt()
    {
        BaseWindowWrapper<RightProtectWindow>.Open();
    }

    /// <summary>
    /// Row wrapper. InitGroup finds the label and clear button in the cloned object and sets the
    /// click target, and SetGroupValue must follow it.
    /// </summary>
    public class UIUserGroup : UIGroup
    {
        public UILabelEx userName;
        public UIButton clearAccount;

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            // Reuses an existing UIEventTrigger on the row or adds one, and uses it as the row's
            // click target.
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);

            userName = _parent.GetChildControl<UILabelEx>("Lbl_Content");
            clearAccount = _parent.GetChildControl<UIButton>("Btn_Clear");
        }

        public void SetGroupValue(string _name, bool _useClose)
        {
            parent.SetActive(true);
            userName.text = _name;
            clearAccount.gameObject.SetActive(_useClose);
            // The clear button always gets a delete handler, even when it is hidden on the
            // re-login row. Each lambda captures _name and goes through the window's static
            // instance.
            EventDelegate.Set(clearAccount.onClick, () => { JpGameLoginWindow.instance.DeleteUser(_name); });
            if (_useClose)
            {
                EventDelegate.Set(groupButton.onClick, () =>
                {
                    JpGameLoginWindow.instance.SelectUser(_name);
                });
            }
            else
            {
                EventDelegate.Set(groupButton.onClick, () =>
                {
                    JpGameLoginWindow.instance.ReLogin();
                });
            }

        }
    }
}
