using CrystalNetClient;

/// <summary>
/// Request 13/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C0d10_QueryShopMarket
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0d, 0x10, new { });
    }
}
