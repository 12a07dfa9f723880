using CrystalNetClient;

/// <summary>
/// Request 33/17 to the game server: send it through Launch.session.
/// </summary>
public class make_C2111_Balance_BuyRevengeTimes
{
    public static NetworkPacket Make(int count)
    {
        return NetworkPacket.Make(0x21, 0x11, new { count });
    }
}
