using CrystalNetClient;

/// <summary>
/// Request 14/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0e01_BuyCheerNo
{
    public static NetworkPacket Make(int cheerNo)
    {
        return NetworkPacket.Make(0x0e, 0x01, new { cheerNo });
    }
}
