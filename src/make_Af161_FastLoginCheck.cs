using CrystalNetClient;

/// <summary>
/// Request 241/97 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af161_FastLoginCheck
{
    public static NetworkPacket Make(string token)
    {
        return NetworkPacket.Make(0xf1, 0x61, new { token });
    }
}
