using CrystalNetClient;

/// <summary>
/// Request 8/98 to the game server: send it through Launch.session.
/// </summary>
public class make_C0862_RuneList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x08, 0x62, new { });
    }
}
