using CrystalNetClient;

/// <summary>
/// Request 18/29 to the game server: send it through Launch.session.
/// </summary>
public class make_C121d_GuildTD_GarrisonCards
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x12, 0x1d, new { });
    }
}
