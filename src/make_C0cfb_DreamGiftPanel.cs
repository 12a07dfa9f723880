using CrystalNetClient;

/// <summary>
/// Request 12/251 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cfb_DreamGiftPanel
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0xfb, new { });
    }
}
