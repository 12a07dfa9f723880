using CrystalNetClient;

/// <summary>
/// Request 6/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0601_RequirePlayerArenaInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x06, 0x01, new { });
    }
}
