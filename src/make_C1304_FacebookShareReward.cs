using CrystalNetClient;

/// <summary>
/// Request 19/4 to the game server: send it through Launch.session.
/// </summary>
public class make_C1304_FacebookShareReward
{
    public static NetworkPacket Make(int rewardId)
    {
        return NetworkPacket.Make(0x13, 0x04, new { rewardId });
    }
}
