using CrystalNetClient;

/// <summary>
/// Request 1/6 to the game server: send it through Launch.session.
/// </summary>
public class make_C0106_SendLoginMessage
{
    public static NetworkPacket Make(string version)
    {
        return NetworkPacket.Make(0x01, 0x06, new { version });
    }
}
