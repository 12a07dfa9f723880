using CrystalNetClient;

/// <summary>
/// Request 2/20 to the game server: send it through Launch.session.
/// </summary>
public class make_C0214_BuyActivity
{
    public static NetworkPacket Make(int times)
    {
        return NetworkPacket.Make(0x02, 0x14, new { times });
    }
}
