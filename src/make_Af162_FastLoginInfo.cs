using CrystalNetClient;

/// <summary>
/// Request 241/98 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af162_FastLoginInfo
{
    public static NetworkPacket Make(string token)
    {
        return NetworkPacket.Make(0xf1, 0x62, new { token });
    }
}
