using CrystalNetClient;

/// <summary>
/// Request 12/176 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cb0_FateDrawInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0xb0, new { });
    }
}
