using CrystalNetClient;

/// <summary>
/// Request 10/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a10_GuildWar_QueryWarInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0a, 0x10, new { });
    }
}
