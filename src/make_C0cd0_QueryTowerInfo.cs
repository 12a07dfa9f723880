using CrystalNetClient;

/// <summary>
/// Request 12/208 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cd0_QueryTowerInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0xd0, new { });
    }
}
