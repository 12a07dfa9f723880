using CrystalNetClient;

/// <summary>
/// Request 12/252 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cfc_DGRequestBuyCrystal
{
    public static NetworkPacket Make(int aId, int rechargeId, string productId, string platform, int activity, int payChannel)
    {
        return NetworkPacket.Make(0x0c, 0xfc, new { aId, rechargeId, productId, platform, activity, payChannel });
    }
}
