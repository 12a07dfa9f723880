using UnityEngine;

/// <summary>
/// The login stage: it starts the login (the login window).
/// </summary>
public class LoginStage : MonoBehaviour
{
    void Start()
    {
        Singleton<LoginMgr>.Instance.StartLogin();
    }
}
