using CrystalNetClient;

/// <summary>
/// Request 10/80 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a50_GuildFinals_QueryMatchInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0a, 0x50, new { });
    }
}
