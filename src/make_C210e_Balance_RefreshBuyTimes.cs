using CrystalNetClient;

/// <summary>
/// Request 33/14 to the game server: send it through Launch.session.
/// </summary>
public class make_C210e_Balance_RefreshBuyTimes
{
    public static NetworkPacket Make(int count)
    {
        return NetworkPacket.Make(0x21, 0x0e, new { count });
    }
}
