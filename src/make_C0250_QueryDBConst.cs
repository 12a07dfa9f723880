using CrystalNetClient;

/// <summary>
/// Request 2/80 to the game server: send it through Launch.session.
/// </summary>
public class make_C0250_QueryDBConst
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x50, new { });
    }
}
