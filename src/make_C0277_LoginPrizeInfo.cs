using CrystalNetClient;

/// <summary>
/// Request 2/119 to the game server: send it through Launch.session.
/// </summary>
public class make_C0277_LoginPrizeInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x77, new { });
    }
}
