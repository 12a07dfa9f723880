/*
 * Account and password entry window. Typed values are copied into Account_MJ on every change, so
 * by the time Confirm calls Account_MJ.ConfirmLogin the singleton holds what was typed. Register
 * opens MJRegWindow.
 */
using UnityEngine;

public class MJLoginWindow : BaseWindowWrapper<MJLoginWindow>
{
    UIButton buttonClose;
    UIButton buttonRegister;
    UIButton buttonConfirm;
    UIInputEx inputPassword;
    UIInputEx inputAccount;

    protected override void OnInitCfg()
    {
        base.OnInitCfg();
        destroy = true;
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonClose = uiPrefab.GetChildControl<UIButton>("Btn_Return");
        buttonRegister = uiPrefab.GetChildControl<UIButton>("Btn_RegUser");
        buttonConfirm = uiPrefab.GetChildControl<UIButton>("Btn_Confirm");

        EventDelegate.Set(buttonClose.onClick, DoClose);
        EventDelegate.Set(buttonRegister.onClick, MJRegWindow.Open);
        // Bound directly to the singleton's method, so the click does not pass through this
        // window.
        EventDelegate.Set(buttonConfirm.onClick, Singleton<Account_MJ>.Instance.ConfirmLogin);

        inputAccount = uiPrefab.GetChildControl<UIInputEx>("Ipt_Account");
        inputPassword = uiPrefab.GetChildControl<UIInputEx>("Ipt_Password");

        EventDelegate.Set(inputAccount.onChange, InputAccount);
        // Both inputs share one handler that copies both fields, so each stays in sync whichever
        // one changed.
        EventDelegate.Set(inputPassword.onChange, InputAccount);
        inputPassword.keyboardType = UIInput.KeyboardType.Default;
        inputAccount.keyboardType = UIInput.KeyboardType.Default;
    }

    /// <summary>
    /// 打开之前初始化
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Close is offered only when both a user and a password are already stored. This is
        // checked before OnOpen clears the inputs.
        buttonClose.gameObject.SetActive(!string.IsNullOrEmpty(Singleton<Account_MJ>.Instance.MJPsw) && !string.IsNullOrEmpty(Singleton<Account_MJ>.Instance.MJUser));
    }

    /// <summary>
    /// 弹出窗口吗？
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
        if (inputAccount != null)
        {
            // The inputs are emptied each time the window opens.
            inputAccount.value = string.Empty;
        }
        if (inputPassword != null)
        {
            inputPassword.value = string.Empty;
        }
    }

    /// <summary>
    /// 关闭窗口之前，清理
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
    }

    void InputAccount()
    {
        Singleton<Account_MJ>.Instance.MJUser = inputAccount.value;
        Singleton<Account_MJ>.Instance.MJPsw = inputPassword.value;
    }
}
