using CrystalNetClient;

/// <summary>
/// Request 12/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c10_DoSacrifice
{
    public static NetworkPacket Make(int times)
    {
        return NetworkPacket.Make(0x0c, 0x10, new { times });
    }
}
