using CrystalNetClient;

/// <summary>
/// Request 16/19 to the game server: send it through Launch.session.
/// </summary>
public class make_C1013_RequireGuildInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x13, new { });
    }
}
