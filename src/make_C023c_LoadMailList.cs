using CrystalNetClient;

/// <summary>
/// Request 2/60 to the game server: send it through Launch.session.
/// </summary>
public class make_C023c_LoadMailList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x3c, new { });
    }
}
