/*
 * A register form: each opening blanks both inputs, and Confirm passes the typed name and password
 * to Account_MJ.RegAccount only when neither is empty, otherwise showing a prompt instead.
 */
using UnityEngine;

/// <summary>
/// Registers a new MJ account: the name and password typed are sent (Account_MJ.RegAccount); the
/// reply closes the window and logs in.
/// </summary>
public class MJRegWindow : BaseWindowWrapper<MJRegWindow>
{
    UIInputEx inputAccount;
    UIInputEx inputPassword;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        inputAccount = uiPrefab.GetChildControl<UIInputEx>("Ipt_Account");
        inputPassword = uiPrefab.GetChildControl<UIInputEx>("Ipt_Password");
        // Set replaces any handler already on the button, so the buttons keep just one each.
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Confirm").onClick, Register);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Return").onClick, DoClose);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Clearing here keeps text from an earlier visit out of the next registration.
        inputAccount.value = string.Empty;
        inputPassword.value = string.Empty;
    }

    void Register()
    {
        // A name or password of only spaces still passes this check.
        if (string.IsNullOrEmpty(inputAccount.value) || string.IsNullOrEmpty(inputPassword.value))
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("PasswordNoEmpty"));
            return;
        }
        Singleton<Account_MJ>.Instance.RegAccount(inputAccount.value, inputPassword.value);
    }
}
