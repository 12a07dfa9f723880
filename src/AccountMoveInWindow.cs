/*
 * Dialog that takes a password and asks the server to move an account in, then starts login again
 * when the server reports success. Initialization binds the close and confirm buttons and finds
 * the password input. The reply handler for the Login group's AccountMoveIn command is registered
 * in OnPreOpen and removed in OnPreClose, so replies are handled only while the window is open.
 * Pressing confirm first shows a prompt, and only that prompt's OK action sends the request.
 */
using UnityEngine;
using c2a;
using core;
using core.ProtoEnum;
using CrystalNetClient;


public class AccountMoveInWindow : BaseWindowWrapper<AccountMoveInWindow> {

    private UIButton buttonClose;
    private UIInputEx inputPassword;
    private UIButton buttonConfirm;


    protected override void OnInitCfg() {
        base.OnInitCfg();
        destroy = true;
    }

    protected override void OnInitUIControlLogic() {
        base.OnInitUIControlLogic();

        buttonClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Set(buttonClose.onClick, OnReturn);

        buttonConfirm = uiPrefab.GetChildControl<UIButton>("Btn_Confirm");
        EventDelegate.Set(buttonConfirm.onClick, ConfirmAccount);

        inputPassword = uiPrefab.GetChildControl<UIInputEx>("Ipt_Password");
    }

    protected override void OnPreOpen() {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CmdGroup.CmdGroup_Login,
            (int)CmdLogin.CmdLogin_AccountMoveIn, OnAccountMoveIn);
    }

    protected override void OnOpen() {
        base.OnOpen();
    }

    protected override void OnPreClose() {
        base.OnPreClose();

        // Uses the same group, command and delegate as the registration in OnPreOpen, so the two
        // calls match.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CmdGroup.CmdGroup_Login,
            (int)CmdLogin.CmdLogin_AccountMoveIn, OnAccountMoveIn);
    }

    protected override void OnClose() {
        base.OnClose();
    }

    private void ConfirmAccount() {
        string password = inputPassword.value;
        // A null or empty input shows a tooltip and sends nothing.
        if (string.IsNullOrEmpty(password)) {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("PasswordNoEmpty"), null);
            return;
        }
        // The password is formatted into the prompt text. Cancel does nothing, and OK sends the
        // captured password, so no request goes out until the user agrees.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("AccountMoveTip", password), GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), UnityEngineExtends.DoNothing, () => {
            LoginMgr.Instance.Send_AccountMoveIn(password);
        });
    }


    private void OnAccountMoveIn(NetworkPacket _msg) {
        R_AccountMoveIn.data data = _msg.GetPacketData<R_AccountMoveIn.data>();
        var result = data.ret;
        // Any result other than success shows an error and leaves the window open. Success
        // restarts login and closes this window.
        if (result != GeneralErrorResult.GeneralErrorResult_Success) {
            GameMessage.ShowMessage("AccountMoveError");
            return;
        }
        Singleton<LoginMgr>.Instance.StartLogin();
        DoClose();
    }
}
