using CrystalNetClient;

/// <summary>
/// Request 16/59 to the game server: send it through Launch.session.
/// </summary>
public class make_C103b_QueryGuildRankList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x3b, new { });
    }
}
