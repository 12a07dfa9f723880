using CrystalNetClient;

/// <summary>
/// Request 14/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C0e03_GetLatestChatMsg
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0e, 0x03, new { });
    }
}
