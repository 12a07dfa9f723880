/// <summary>
/// Started and cleared with the game's modules; the assets are loaded through LocalAssetMgr, which
/// keeps nothing for it to release.
/// </summary>
public class LocalAssetHandleMgr : Singleton<LocalAssetHandleMgr>
{
    public void Init()
    {
    }

    public void Clear()
    {
    }
}
