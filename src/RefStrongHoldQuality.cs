/// <summary>
/// A quality of guild-war stronghold: the points taking it scores and its reward (RefReward id).
/// </summary>
public class RefStrongHoldQuality : RefData<RefStrongHoldQuality>
{
    public int Score;
    public int RewardID;

    public static RefStrongHoldQuality GetRef(int quality)
    {
        return Find(quality);
    }
}
