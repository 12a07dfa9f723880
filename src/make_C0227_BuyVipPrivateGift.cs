using CrystalNetClient;

/// <summary>
/// Request 2/39 to the game server: send it through Launch.session.
/// </summary>
public class make_C0227_BuyVipPrivateGift
{
    public static NetworkPacket Make(int vipLevel)
    {
        return NetworkPacket.Make(0x02, 0x27, new { vipLevel });
    }
}
