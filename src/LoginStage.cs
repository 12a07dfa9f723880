using UnityEngine;

/// <summary>
/// The login stage: it closes the windows of the stage before (a logout), turns the loading window
/// into the login background and starts the login (the login window).
/// </summary>
public class LoginStage : MonoBehaviour
{
    void Start()
    {
        WindowManager.Instance.CloseAll();
        BaseWindowWrapper<EnterGameWindow>.instance.ShowLogin();
        Singleton<LoginMgr>.Instance.StartLogin();
    }
}
