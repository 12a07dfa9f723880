using CrystalNetClient;

/// <summary>
/// Request 241/96 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af160_UsernameCheck
{
    public static NetworkPacket Make(string username)
    {
        return NetworkPacket.Make(0xf1, 0x60, new { username });
    }
}
