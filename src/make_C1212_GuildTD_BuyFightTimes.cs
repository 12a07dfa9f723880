using CrystalNetClient;

/// <summary>
/// Request 18/18 to the game server: send it through Launch.session.
/// </summary>
public class make_C1212_GuildTD_BuyFightTimes
{
    public static NetworkPacket Make(int times)
    {
        return NetworkPacket.Make(0x12, 0x12, new { times });
    }
}
