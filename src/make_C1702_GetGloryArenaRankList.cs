using CrystalNetClient;

/// <summary>
/// Request 23/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C1702_GetGloryArenaRankList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x02, new { });
    }
}
