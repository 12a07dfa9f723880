using CrystalNetClient;

/// <summary>
/// Request 32/32 to the game server: send it through Launch.session.
/// </summary>
public class make_C2020_MineCave_BuyDigger
{
    public static NetworkPacket Make(int num)
    {
        return NetworkPacket.Make(0x20, 0x20, new { num });
    }
}
