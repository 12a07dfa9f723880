/*
 * Account settings window: shows whether the VK, FB and Google platforms are bound, opens the bind
 * and switch-account windows, lets the player start a new game by discarding the current account
 * and, when VersionMgr.ruBanFastLogin is set, offers a toggle for blocking fast login. OnPreOpen
 * registers six LOGIN reply handlers and then asks LoginMgr for bind info; each reply handler ends
 * in RefreshBindView, which redraws from LoginMgr state. A change to the fast-login toggle sends a
 * request from its onChange handler, and the check, close and status replies then write the
 * toggle's value again.
 */
using UnityEngine;
using c2a;
using CrystalNetClient;
using core;

public class RuUserSetWindow : BaseWindowWrapper<RuUserSetWindow>
{
    /// <summary>
    /// One platform row: the row's own sprite shows the platform icon and one of its two child
    /// markers shows the bound state.
    /// </summary>
    public class UIBindGroup : UIGroup
    {
        public UISprite platformIcon;
        public GameObject bind;
        public GameObject unbind;

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            platformIcon = parent.GetComponent<UISprite>();
            bind = parent.GetChildControl<Transform>("Spt_Bind").gameObject;
            unbind = parent.GetChildControl<Transform>("Spt_Unbind").gameObject;
        }

        public void SetGroupValue(string _icon, bool _binded)
        {
            RefIcon.SetSprite(platformIcon, _icon);
            // The two markers are always set opposite, so exactly one is visible.
            bind.SetActive(_binded);
            unbind.SetActive(!_binded);
        }
    }
    private UIButton btnClose;
    private UIButton btnBind;

    /// <summary>
    /// Three fixed rows bound to the BindInfo1, BindInfo2 and BindInfo3 objects in
    /// InitUIControlLogic.
    /// </summary>
    private UIBindGroup VKBindInfo = new UIBindGroup();
    private UIBindGroup FBBindInfo = new UIBindGroup();
    private UIBindGroup GoogleBindInfo = new UIBindGroup();

    private UILabelEx suggest;
    private UIButton btnChange;
    private UIButton newAccount;
    private UIButton btn_prohibitFastLogin;
    private UIToggle tog_prohibitFastLogin;
    private UISprite checkMark;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);
        VKBindInfo.InitGroup(uiPrefab.GetChildControl<Transform>("BindInfo1").gameObject);
        FBBindInfo.InitGroup(uiPrefab.GetChildControl<Transform>("BindInfo2").gameObject);
        GoogleBindInfo.InitGroup(uiPrefab.GetChildControl<Transform>("BindInfo3").gameObject);
        btnBind = uiPrefab.GetChildControl<UIButton>("Btn_Bond");
        // Binding and unbinding happen in RuUserBondWindow; this window redraws from the
        // ACCOUNT_BIND and ACCOUNT_UNBIND replies it registers for in OnPreOpen.
        EventDelegate.Add(btnBind.onClick, RuUserBondWindow.Open);
        suggest = uiPrefab.GetChildControl<UILabelEx>("Lbl_Remcomond");

        btnChange = uiPrefab.GetChildControl<UIButton>("Btn_UserChange");
        EventDelegate.Add(btnChange.onClick, SwitchAccount);

        newAccount = uiPrefab.GetChildControl<UIButton>("Btn_NewGame");
        EventDelegate.Add(newAccount.onClick, BeginNewGame);

        // The fast-login controls are looked up only when the flag is set; otherwise these fields
        // stay null.
        if (PluginSingleton<VersionMgr>.Instance.ruBanFastLogin)
        {
            btn_prohibitFastLogin = uiPrefab.GetChildControl<UIButton>("Tge_QuickLogin");
            // The button and the toggle are components on the same Tge_QuickLogin object.
            tog_prohibitFastLogin = uiPrefab.GetChildControl<UIToggle>("Tge_QuickLogin");
            checkMark = uiPrefab.GetChildControl<UISprite>("Tge_QuickLogin/Checkmark");
            // The checkmark starts hidden; RefreshBindView shows it from the toggle's value.
            checkMark.gameObject.SetActive(false);
            btn_prohibitFastLogin.gameObject.SetActive(true);
        }
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_GET_BIND, OnGetAccountBindInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_BIND, OnAccountBind);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_UNBIND, OnAccountUnbind);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.FAST_LOGIN_CLOSE_CHECK, OnFastLoginCheck);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.FAST_LOGIN_STATUS, 
            OnFastLoginInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.FAST_LOGIN_CLOSE, OnFastLoginClose);

        // Sent after the handlers are registered so the reply reaches OnGetAccountBindInfo; the
        // bind rows are first drawn from that reply, since OnOpen does not call RefreshBindView.
        Singleton<LoginMgr>.Instance.Send_AccountBindInfo();
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        if (PluginSingleton<VersionMgr>.Instance.ruBanFastLogin)
        {
            // Set rather than Add keeps one handler per event across repeated openings.
            EventDelegate.Set(btn_prohibitFastLogin.onClick, Btn_ProhibitFastLogin);
            EventDelegate.Set(tog_prohibitFastLogin.onChange, Tog_ProhibitFastLogin);
        }
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_GET_BIND, OnGetAccountBindInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_BIND, OnAccountBind);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_UNBIND, OnAccountUnbind);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.FAST_LOGIN_CLOSE_CHECK, OnFastLoginCheck);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.FAST_LOGIN_STATUS, OnFastLoginInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.FAST_LOGIN_CLOSE, OnFastLoginClose);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void RefreshBindView()
    {
        // Same bound rule as the bind list: the key must exist and map to a non-empty string.
        bool bindVK = Singleton<LoginMgr>.Instance.bindInfoMap.ContainsKey("VK") && !string.IsNullOrEmpty(Singleton<LoginMgr>.Instance.bindInfoMap["VK"]);
        VKBindInfo.SetGroupValue("RUPlatformIcon_VK", bindVK);
        bool bindFB = Singleton<LoginMgr>.Instance.bindInfoMap.ContainsKey("FB") && !string.IsNullOrEmpty(Singleton<LoginMgr>.Instance.bindInfoMap["FB"]);
        FBBindInfo.SetGroupValue("RUPlatformIcon_FB", bindFB);
        bool bindGoogle = Singleton<LoginMgr>.Instance.bindInfoMap.ContainsKey("Google") && !string.IsNullOrEmpty(Singleton<LoginMgr>.Instance.bindInfoMap["Google"]);
        GoogleBindInfo.SetGroupValue("RUPlatformIcon_Google", bindGoogle);
        suggest.text = Singleton<LoginMgr>.Instance.HasBinded ? GameMessage.GetLang("RUAccountSafe") : GameMessage.GetLang("RUAccountUnsafe");
        if (PluginSingleton<VersionMgr>.Instance.ruBanFastLogin)
        {
            // The toggle can be operated only once the account is bound; clicks on an unbound
            // account still reach Btn_ProhibitFastLogin, which asks the player to bind first.
            tog_prohibitFastLogin.enabled = Singleton<LoginMgr>.Instance.HasBinded;
            // The checkmark follows the toggle's current value and is set here, not by the toggle.
            checkMark.gameObject.SetActive(tog_prohibitFastLogin.value);
        }
    }

    private void SwitchAccount()
    {
        // A bound account goes straight to the switch window; an unbound one is warned first and
        // opens it only on confirmation.
        if (Singleton<LoginMgr>.Instance.HasBinded)
        {
            RuUserSwitchWindow.Open();
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RUSwitchAccountNoneBinded"),
                RuUserSwitchWindow.Open, () => { });
        }
    }

    private void BeginNewGame()
    {
        // For a bound account with the fast-login block on, the player is only told to cancel the
        // block and nothing is removed.
        if (Singleton<LoginMgr>.Instance.HasBinded)
        {
            if (PluginSingleton<VersionMgr>.Instance.ruBanFastLogin && tog_prohibitFastLogin.value)
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RUCancelBanFastLogin"));
            }
            else
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RUNewGameHasBinded"),
                        () =>
                        {
                            // On confirmation the account is removed from LoginMgr, the saved
                            // IdentificationCode key is deleted, and a logout is then sent.
                            Singleton<LoginMgr>.Instance.AccountRemove();
                            LocalSave.DeleteKey("IdentificationCode");
                            Launch.session.Send(make_C0152_Logout.Make());
                        },
                        () => { }
                        );
            }
        }
        else
        {
            // Same three actions as the bound case, behind a different warning text for an unbound
            // account.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RUNewGameNoneBinded"),
                        () =>
                        {
                            Singleton<LoginMgr>.Instance.AccountRemove();
                            LocalSave.DeleteKey("IdentificationCode");
                            Launch.session.Send(make_C0152_Logout.Make());
                        },
                        () => { }
                        );
        }
    }

    /// <summary>
    /// 防止被新账户快速登录功能阻止
    /// </summary>
    private void Tog_ProhibitFastLogin()
    {
        // Nothing is sent for an unbound account.
        if (!Singleton<LoginMgr>.Instance.HasBinded)
            return;

        string platformName = ThirdPlatformMgr.IdentificationCode;

        // Checked sends a check request, answered in OnFastLoginCheck; unchecked sends a close
        // request with this device's unique identifier, answered in OnFastLoginClose.
        if (tog_prohibitFastLogin.value)
            Singleton<LoginMgr>.Instance.Send_Af161_FastLoginCheck(platformName);
        else
        {
            string uniqueID = PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier();
            Singleton<LoginMgr>.Instance.Send_Af163_FastLoginClose(platformName, uniqueID);
        }
    }

    /// <summary>
    /// Only prompts when unbound; for a bound account the toggle's onChange handler does the work.
    /// </summary>
    private void Btn_ProhibitFastLogin()
    {
        if (!Singleton<LoginMgr>.Instance.HasBinded)
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RUBindingToCheck"));
        }
    }

    private void OnGetAccountBindInfo(NetworkPacket _msg)
    {
        RefreshBindView();
    }

    private void OnAccountBind(NetworkPacket _msg)
    {
        RefreshBindView();
    }

    private void OnAccountUnbind(NetworkPacket _msg)
    {
        RefreshBindView();
    }

    private void OnFastLoginCheck(NetworkPacket _msg)
    {
        // On failure the toggle is set back to the state the server last confirmed, without
        // sending a new request.
        R_FastLoginCheck.data data = _msg.GetPacketData<R_FastLoginCheck.data>();
        // On success the toggle is set checked and RefreshBindView then shows the checkmark.
        if (data.success)
        {
            tog_prohibitFastLogin.value = true;
            RefreshBindView();
        }
        else
        {
            // Removing the listener before the reset and restoring it afterwards is what keeps the
            // reset from invoking Tog_ProhibitFastLogin.
            EventDelegate.Remove(tog_prohibitFastLogin.onChange, Tog_ProhibitFastLogin);
            tog_prohibitFastLogin.value = false;
            EventDelegate.Set(tog_prohibitFastLogin.onChange, Tog_ProhibitFastLogin);
            RefreshBindView();
        }
    }

    private void OnFastLoginClose(NetworkPacket _msg)
    {
        R_FastLoginClose.data data = _msg.GetPacketData<R_FastLoginClose.data>();
        // A failed close reply changes nothing here.
        if (data.success)
        {
            tog_prohibitFastLogin.value = false;
            RefreshBindView();
        }
    }

    private void OnFastLoginInfo(NetworkPacket _msg)
    {
        // The value comes from LoginMgr.togValue, not from this packet.
        tog_prohibitFastLogin.value = Singleton<LoginMgr>.Instance.togValue;
        RefreshBindView();
    }
}
