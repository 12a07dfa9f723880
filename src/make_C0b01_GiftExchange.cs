using CrystalNetClient;

/// <summary>
/// Request 11/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0b01_GiftExchange
{
    public static NetworkPacket Make(string code)
    {
        return NetworkPacket.Make(0x0b, 0x01, new { code });
    }
}
