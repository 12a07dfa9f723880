using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The asset package downloads. This client ships every package with it (data/ beside the
/// program), so nothing is downloaded: waiting for a priority ends at once and no download is
/// put off into play (delayDownLoadList stays empty).
/// </summary>
public class DownloadMgr : PluginSingleton<DownloadMgr>
{
    public List<RefAssetVersion> delayDownLoadList = new List<RefAssetVersion>();

    /// <summary>
    /// A coroutine that ends when the packages of the priority are at hand.
    /// </summary>
    public IEnumerator WaitPrority(int _priority)
    {
        yield break;
    }
}
