using CrystalNetClient;

/// <summary>
/// Request 11/181 to the game server: send it through Launch.session.
/// </summary>
public class make_C0bb5_LadderArena_BeginSearch
{
    public static NetworkPacket Make(int type)
    {
        return NetworkPacket.Make(0x0b, 0xb5, new { type });
    }
}
