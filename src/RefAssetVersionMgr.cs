using System.Collections.Generic;

/// <summary>
/// The asset packages of this client version (RefAssetVersion), as the download screens ask for
/// them.
/// </summary>
public class RefAssetVersionMgr : PluginSingleton<RefAssetVersionMgr>
{
    public List<RefAssetVersion> FilterToPriority(int priority)
    {
        return RefAssetVersion.WithPriority(priority);
    }
}
