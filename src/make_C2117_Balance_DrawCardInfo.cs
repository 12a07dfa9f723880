using CrystalNetClient;

/// <summary>
/// Request 33/23 to the game server: send it through Launch.session.
/// </summary>
public class make_C2117_Balance_DrawCardInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x17, new { });
    }
}
