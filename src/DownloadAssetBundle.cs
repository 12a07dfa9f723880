public class DownloadAssetBundle : Singleton<DownloadAssetBundle>
{
}
