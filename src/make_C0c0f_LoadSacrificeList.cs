using CrystalNetClient;

/// <summary>
/// Request 12/15 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c0f_LoadSacrificeList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0x0f, new { });
    }
}
