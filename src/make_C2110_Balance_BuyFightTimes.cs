using CrystalNetClient;

/// <summary>
/// Request 33/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C2110_Balance_BuyFightTimes
{
    public static NetworkPacket Make(int count)
    {
        return NetworkPacket.Make(0x21, 0x10, new { count });
    }
}
