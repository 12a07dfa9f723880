public class LocalAssetHandleMgr : Singleton<LocalAssetHandleMgr>
{
}
