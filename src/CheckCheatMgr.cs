/// <summary>
/// Reads the AdaptSdkInfo server constant and, when it is not empty, passes it to the platform
/// manager's getSDKConfig.
/// </summary>
public class CheckCheatMgr : Singleton<CheckCheatMgr>
{
    public void CheckCheat()
	{
        var url = Singleton<ServerConstMgr>.Instance.GetValue(DBConstGameType.AdaptSdkInfo);

        if (string.IsNullOrEmpty(url))
            return;
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(url);

	}
}
