/// <summary>
/// A tip shown while game data downloads.
/// </summary>
public class RefDownloadTip : RefData<RefDownloadTip>
{
    public string Tip;

    /// <summary>
    /// One of the tips, picked at random (null when there is none).
    /// </summary>
    public static RefDownloadTip RandomTips()
    {
        return Rows.Count > 0 ? Rows[UnityEngine.Random.Range(0, Rows.Count)] : null;
    }
}
