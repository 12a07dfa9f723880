using CrystalNetClient;

/// <summary>
/// Request 3/49 to the game server: send it through Launch.session.
/// </summary>
public class make_C0331_QueryMercenaryCards
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x03, 0x31, new { });
    }
}
