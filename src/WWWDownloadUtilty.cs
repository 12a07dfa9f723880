using UnityEngine;

/// <summary>
/// The downloader that Launch.Awake puts on its object. This client ships every asset package with
/// it (see DownloadMgr), so there is nothing to fetch and Init has nothing to prepare.
/// </summary>
public class WWWDownloadUtilty : MonoBehaviour
{
    public static WWWDownloadUtilty Instance;

    public void Init()
    {
    }
}
