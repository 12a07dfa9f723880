using CrystalNetClient;

/// <summary>
/// Request 12/170 to the game server: send it through Launch.session.
/// </summary>
public class make_C0caa_OpenActivityPanel
{
    public static NetworkPacket Make(int reason)
    {
        return NetworkPacket.Make(0x0c, 0xaa, new { reason });
    }
}
