using CrystalNetClient;

/// <summary>
/// Request 3/96 to the game server: send it through Launch.session.
/// </summary>
public class make_C0360_LoadManualData
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x03, 0x60, new { });
    }
}
