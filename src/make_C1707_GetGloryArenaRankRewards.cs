using CrystalNetClient;

/// <summary>
/// Request 23/7 to the game server: send it through Launch.session.
/// </summary>
public class make_C1707_GetGloryArenaRankRewards
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x07, new { });
    }
}
