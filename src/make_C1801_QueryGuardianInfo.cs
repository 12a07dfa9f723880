using CrystalNetClient;

/// <summary>
/// Request 24/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C1801_QueryGuardianInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x18, 0x01, new { });
    }
}
