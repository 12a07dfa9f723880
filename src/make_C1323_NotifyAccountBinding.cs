using CrystalNetClient;

/// <summary>
/// Request 19/35 to the game server: send it through Launch.session.
/// </summary>
public class make_C1323_NotifyAccountBinding
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x13, 0x23, new { });
    }
}
