/*
 * Login entry screen with a user-login button and a hidden guest button whose handler is empty.
 * User login requests SDK configuration and shows a waiting window for a fixed 15 seconds.
 */
using UnityEngine;

public class KakaoLoginWindow : BaseWindowWrapper<KakaoLoginWindow>
{
    UIButton btUserLogin;
    UIButton btGuestLogin;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        btUserLogin =      uiPrefab.GetChildControl<UIButton>("Btn_Enter");
        btGuestLogin =     uiPrefab.GetChildControl<UIButton>("Btn_Guess");

        EventDelegate.Set(this.btUserLogin.onClick, new EventDelegate.Callback(this.OnUserLogin));
        EventDelegate.Set(this.btGuestLogin.onClick, new EventDelegate.Callback(this.OnGuestLogin));

        //暂时隐藏试玩版本
        btGuestLogin.gameObject.SetActive(false);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    void OnUserLogin()
    {
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("26_13");
        CoDelegator.Instance.StartCoroutine(SDKDownLoadTimer());
    }

    void OnGuestLogin()
    {

    }

    public System.Collections.IEnumerator SDKDownLoadTimer()
    {
        // Marks the connecting window as in use by this flow and shows it. After a fixed 15-second
        // wait it clears the flag and closes the window.
        PluginSingleton<ReConnectTimer>.Instance.isOtherFunctionUsingConnectingWindow = true;
        WinMsg.SendMsg(WinMsgType.OpenWaiting, new object[] { "ConnectingWindow" });
        yield return new WaitForSeconds(15.0f);
        Debug.Log("--------获取回调超时");
        PluginSingleton<ReConnectTimer>.Instance.isOtherFunctionUsingConnectingWindow = false;
        WinMsg.SendMsg(WinMsgType.CloseWaiting, new object[] { "ConnectingWindow" });
    }
}
