using CrystalNetClient;

/// <summary>
/// Request 2/112 to the game server: send it through Launch.session.
/// </summary>
public class make_C0270_LoadSignInInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x70, new { });
    }
}
