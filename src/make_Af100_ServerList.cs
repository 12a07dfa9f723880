using CrystalNetClient;

/// <summary>
/// Request 241/0 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af100_ServerList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0xf1, 0x00, new { });
    }
}
