using CrystalNetClient;

/// <summary>
/// Request 11/5 to the game server: send it through Launch.session.
/// </summary>
public class make_C0b05_GetPlayerBorderList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0b, 0x05, new { });
    }
}
