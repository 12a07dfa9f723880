public class DownloadMgr : Singleton<DownloadMgr>
{
}
