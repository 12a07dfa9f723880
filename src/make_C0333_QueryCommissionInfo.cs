using CrystalNetClient;

/// <summary>
/// Request 3/51 to the game server: send it through Launch.session.
/// </summary>
public class make_C0333_QueryCommissionInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x03, 0x33, new { });
    }
}
