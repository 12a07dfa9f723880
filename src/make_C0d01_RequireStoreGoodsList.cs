using CrystalNetClient;

/// <summary>
/// Request 13/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0d01_RequireStoreGoodsList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0d, 0x01, new { });
    }
}
