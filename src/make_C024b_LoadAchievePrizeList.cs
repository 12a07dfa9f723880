using CrystalNetClient;

/// <summary>
/// Request 2/75 to the game server: send it through Launch.session.
/// </summary>
public class make_C024b_LoadAchievePrizeList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x4b, new { });
    }
}
