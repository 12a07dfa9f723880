using CrystalNetClient;

/// <summary>
/// Request 1/145 to the game server: send it through Launch.session.
/// </summary>
public class make_C0191_KaKaoCheckLogout
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x01, 0x91, new { });
    }
}
