using CrystalNetClient;

/// <summary>
/// Request 2/113 to the game server: send it through Launch.session.
/// </summary>
public class make_C0271_SignIn
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x71, new { });
    }
}
