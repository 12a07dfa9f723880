using CrystalNetClient;

/// <summary>
/// Request 25/33 to the game server: send it through Launch.session.
/// </summary>
public class make_C1921_LowGloryArena_GetPlayerInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x19, 0x21, new { });
    }
}
