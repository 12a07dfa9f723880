/// <summary>
/// The account the debug login (LoginMgr.DebugLoginSever, internal builds only) signs in with: the
/// "DebugNet" section of data/Settings.json ({ "userName": …, "pid": …, "loginPsw": … }); empty
/// where the section does not name them.
/// </summary>
public class DebugNet
{
    private string userName = string.Empty;
    private string pid = string.Empty;
    private string loginPsw = string.Empty;

    private static DebugNet settings;

    private static DebugNet Settings
    {
        get
        {
            if (settings == null)
            {
                settings = new DebugNet();
                GameSettings.Apply(settings, "DebugNet");
            }
            return settings;
        }
    }

    /// <summary>The platform account id the debug login uses.</summary>
    public static string Force_UserName
    {
        get { return Settings.userName; }
    }

    /// <summary>The account's unique name.</summary>
    public static string Force_Pid
    {
        get { return Settings.pid; }
    }

    /// <summary>The game server's debug login password.</summary>
    public static string Force_LoginPsw
    {
        get { return Settings.loginPsw; }
    }
}
