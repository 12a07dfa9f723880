using System.Collections.Generic;

/// <summary>
/// A score band of the balance arena (scoreMin to scoreMax): the coins it earns every `second`
/// seconds, and the bar it shows in the ranking (icons, the share and counts of normal and VIP
/// players, the crystal reward).
/// </summary>
public class RefBalanceCoinRise : RefData<RefBalanceCoinRise>
{
    public int scoreMin;
    public int scoreMax;
    public int second;
    public int coin;
    public string BloodID;
    public string VipBloodID;
    public int LowPresent;
    public int LowCount;
    public int HighPresent;
    public int HighCount;
    public int SysCount;

    /// <summary>
    /// The bands from the highest score down.
    /// </summary>
    public static List<RefBalanceCoinRise> GetRiseList()
    {
        List<RefBalanceCoinRise> bands = new List<RefBalanceCoinRise>(Rows);
        bands.Sort((a, b) => b.scoreMin.CompareTo(a.scoreMin));
        return bands;
    }

    /// <summary>
    /// The band a score falls in: the highest whose scoreMin it reaches (the lowest band below all).
    /// </summary>
    public static RefBalanceCoinRise GetRise(int score)
    {
        List<RefBalanceCoinRise> bands = GetRiseList();
        RefBalanceCoinRise band = bands.Find(b => score >= b.scoreMin);
        return band ?? (bands.Count > 0 ? bands[bands.Count - 1] : null);
    }
}
