using CrystalNetClient;

/// <summary>
/// Request 1/144 to the game server: send it through Launch.session.
/// </summary>
public class make_C0190_KaKaoLogout
{
    public static NetworkPacket Make(int type)
    {
        return NetworkPacket.Make(0x01, 0x90, new { type });
    }
}
