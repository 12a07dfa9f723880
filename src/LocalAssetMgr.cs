public class LocalAssetMgr : Singleton<LocalAssetMgr>
{
}
