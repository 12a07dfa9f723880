using CrystalNetClient;

/// <summary>
/// Request 1/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C0102_DynamicKey
{
    public static NetworkPacket Make(int key)
    {
        return NetworkPacket.Make(0x01, 0x02, new { key });
    }
}
