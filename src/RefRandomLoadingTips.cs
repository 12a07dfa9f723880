/// <summary>
/// A tip (language key) shown while a scene loads.
/// </summary>
public class RefRandomLoadingTips : RefData<RefRandomLoadingTips>
{
    public string Tips;

    /// <summary>
    /// One of the tips, picked at random (null when there is none).
    /// </summary>
    public static RefRandomLoadingTips RandomTips()
    {
        return Rows.Count > 0 ? Rows[UnityEngine.Random.Range(0, Rows.Count)] : null;
    }

    public string GetTips()
    {
        return Tips;
    }
}
