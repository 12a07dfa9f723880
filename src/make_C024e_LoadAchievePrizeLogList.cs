using CrystalNetClient;

/// <summary>
/// Request 2/78 to the game server: send it through Launch.session.
/// </summary>
public class make_C024e_LoadAchievePrizeLogList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x4e, new { });
    }
}
