using CrystalNetClient;

/// <summary>
/// Request 241/99 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af163_FastLoginClose
{
    public static NetworkPacket Make(string token, string newToken)
    {
        return NetworkPacket.Make(0xf1, 0x63, new { token, newToken });
    }
}
