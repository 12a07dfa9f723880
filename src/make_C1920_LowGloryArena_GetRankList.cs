using CrystalNetClient;

/// <summary>
/// Request 25/32 to the game server: send it through Launch.session.
/// </summary>
public class make_C1920_LowGloryArena_GetRankList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x19, 0x20, new { });
    }
}
