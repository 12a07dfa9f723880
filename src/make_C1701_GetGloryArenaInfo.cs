using CrystalNetClient;

/// <summary>
/// Request 23/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C1701_GetGloryArenaInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x01, new { });
    }
}
