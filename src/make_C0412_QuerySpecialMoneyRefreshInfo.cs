using CrystalNetClient;

/// <summary>
/// Request 4/18 to the game server: send it through Launch.session.
/// </summary>
public class make_C0412_QuerySpecialMoneyRefreshInfo
{
    public static NetworkPacket Make(int type)
    {
        return NetworkPacket.Make(0x04, 0x12, new { type });
    }
}
