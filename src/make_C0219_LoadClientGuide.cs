using CrystalNetClient;

/// <summary>
/// Request 2/25 to the game server: send it through Launch.session.
/// </summary>
public class make_C0219_LoadClientGuide
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x19, new { });
    }
}
