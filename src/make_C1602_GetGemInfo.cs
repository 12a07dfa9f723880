using CrystalNetClient;

/// <summary>
/// Request 22/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C1602_GetGemInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x16, 0x02, new { });
    }
}
