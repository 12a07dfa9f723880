using CrystalNetClient;

/// <summary>
/// Request 1/82 to the game server: send it through Launch.session.
/// </summary>
public class make_C0152_Logout
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x01, 0x52, new { });
    }
}
