using CrystalNetClient;

/// <summary>
/// Request 16/22 to the game server: send it through Launch.session.
/// </summary>
public class make_C1016_ReuireRequestInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x16, new { });
    }
}
