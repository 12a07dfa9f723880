using CrystalNetClient;

/// <summary>
/// Request 18/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C1210_GuildTDInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x12, 0x10, new { });
    }
}
