using UnityEngine;

/// <summary>
/// The login stage: it closes the windows of the stage before (a logout) and starts the login (the
/// login window).
/// </summary>
public class LoginStage : MonoBehaviour
{
    void Start()
    {
        WindowManager.Instance.CloseAll();
        Singleton<LoginMgr>.Instance.StartLogin();
    }
}
