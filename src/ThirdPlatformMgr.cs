using System;
using ISdkAgent;

/// <summary>
/// The game's bridge to the platform SDK (ISdkAgent). Every SDK config call goes through
/// getSDKConfig; sign-in answers through userLoginCallBack with the platform token, logout
/// through userLogoutCallBack. On a device without a platform account the SDK gives no token, so
/// userLoginCallBack is never raised and the game's own (MJ and fast) logins are used; analytics
/// events go to SdkAgent.Track.
/// </summary>
public class ThirdPlatformMgr : PluginSingleton<ThirdPlatformMgr>
{
    /// <summary>
    /// The platform's own device code for fast login ("" when the platform gives none).
    /// </summary>
    public static string IdentificationCode = string.Empty;
    /// <summary>
    /// The platforms an account can bind or switch to (by index in the "24_i" and "25_i" calls), the
    /// three the account settings show.
    /// </summary>
    public static string[] platforms = new string[] { "VK", "FB", "Google" };
    /// <summary>
    /// Set while the SDK updates itself at start; entry to the first stage waits on it.
    /// </summary>
    public static bool checkSDKUpdate;

    public AccesstypeTable thirdPlatformAccessType = AccesstypeTable.none;
    public string loginedDeviceID = string.Empty;
    public long userId;

    public event Action<string> userLoginCallBack;
    public event Action userLogoutCallBack;

    /// <summary>
    /// A call into the SDK, "code" or "code_argument"; its answer, or null when it has none.
    /// </summary>
    public string getSDKConfig(string _config)
    {
        return SdkAgent.GetConfig(_config);
    }

    public bool IsThirdPlatform()
    {
        return thirdPlatformAccessType != AccesstypeTable.none;
    }

    public bool IsCurrentRegion(ThirdPlatformAccessType _type)
    {
        return _type == ThirdPlatformAccessType.THIRD_ACCESS_NONE;
    }

    /// <summary>
    /// The platform's name and billing channel as the login request names them ("" for none).
    /// </summary>
    public string GetCurThirdPlatformName()
    {
        return string.Empty;
    }

    public string GetCurThirdPlatformChargeName()
    {
        return string.Empty;
    }

    /// <summary>
    /// The platform's number (RefPlatformZone): 0 for none.
    /// </summary>
    public int GetCurThirdPlatformType()
    {
        return 0;
    }

    public string GetDeviceName()
    {
        return SdkAgent.DeviceName;
    }

    public string GetDeviceUniqueIdentifier()
    {
        return UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// How many entries the platform's user centre has (0: the button is hidden).
    /// </summary>
    public int getSDKUserCenterAmount()
    {
        return 0;
    }

    /// <summary>
    /// 1 while the SDK updates itself; no update is started, so 0.
    /// </summary>
    public int processSDKVersionUpdate()
    {
        return 0;
    }

    /// <summary>
    /// Asks the SDK to sign in; the token, if one comes, reaches userLoginCallBack.
    /// </summary>
    public void processSDKLogin()
    {
        RaiseLogin(SdkAgent.Login());
    }

    public void processSDKReLogin(int _style)
    {
        SdkAgent.Track("relogin " + _style);
        RaiseLogin(SdkAgent.Login());
    }

    private void RaiseLogin(string _token)
    {
        if (!string.IsNullOrEmpty(_token) && userLoginCallBack != null)
        {
            userLoginCallBack(_token);
        }
    }

    /// <summary>
    /// Tells the SDK the player signed out of the platform (the game then logs out too).
    /// </summary>
    public void processGameRetureLoginScreen()
    {
        SdkAgent.Track("return login screen");
    }

    public void processEnterGame(string _accountMsg)
    {
        SdkAgent.Track("enter game " + _accountMsg);
    }

    public void processUserLevelUp(int _level)
    {
        SdkAgent.Track("level up " + _level);
    }

    /// <summary>
    /// Leaves the game (the platform's exit).
    /// </summary>
    public void processExitGame()
    {
        SdkAgent.Track("exit game");
        UnityEngine.Application.Quit();
    }

    public void statisticalInterface(string _message)
    {
        SdkAgent.Track(_message);
    }

    /// <summary>
    /// A login reply's status for the analytics, with the caller's tag when it gives one.
    /// </summary>
    public void LoginInfoStatistics(int _status, string _tag = "")
    {
        SdkAgent.Track(_tag + "login status " + _status);
    }

    /// <summary>
    /// The screen-recording SDK's fight events (1 start … 4 end): only recorded.
    /// </summary>
    public void WeRecSDKInterface(int _event)
    {
        SdkAgent.Track("werec " + _event);
    }
}
