/// <summary>
/// The thread that downloads asset packages. No package is downloaded (see DownloadMgr), so no
/// thread runs and StopThread, called when the game quits, has nothing to stop.
/// </summary>
public class DownloadAssetBundle : PluginSingleton<DownloadAssetBundle>
{
    public void StopThread()
    {
    }
}
