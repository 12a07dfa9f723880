/// <summary>
/// An asset package download. This client downloads no package (DownloadMgr: all ship with it),
/// so every start loads as a first one: the loading bar is given wholly to the config tables.
/// </summary>
public class DownLoadTask
{
    public static bool IsFirstLoad
    {
        get { return true; }
    }
}
