using System.Collections.Generic;

/// <summary>
/// A reward for sharing: its kind ("card_share_reward", "level_share_reward"), the team level a
/// level share is for and the reward (RefReward id). IDs run from 1.
/// </summary>
public class RefFaceBookReward : RefData<RefFaceBookReward>
{
    public string Type;
    public int Level;
    public int Reward;

    /// <summary>
    /// The rewards by ID.
    /// </summary>
    public static Dictionary<int, RefFaceBookReward> faceBookReward
    {
        get { return Table; }
    }

    public static RefFaceBookReward GetRef(int id)
    {
        return Find(id);
    }
}
