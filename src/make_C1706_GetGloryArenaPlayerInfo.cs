using CrystalNetClient;

/// <summary>
/// Request 23/6 to the game server: send it through Launch.session.
/// </summary>
public class make_C1706_GetGloryArenaPlayerInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x06, new { });
    }
}
