using CrystalNetClient;

/// <summary>
/// Request 3/52 to the game server: send it through Launch.session.
/// </summary>
public class make_C0334_GetCommissionInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x03, 0x34, new { });
    }
}
