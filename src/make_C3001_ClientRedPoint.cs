using CrystalNetClient;

/// <summary>
/// Request 48/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C3001_ClientRedPoint
{
    public static NetworkPacket Make(string key)
    {
        return NetworkPacket.Make(0x30, 0x01, new { key });
    }
}
