using CrystalNetClient;

/// <summary>
/// Request 12/27 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c1b_QueryTimeDivinationRank
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0x1b, new { });
    }
}
