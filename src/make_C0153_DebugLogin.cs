using CrystalNetClient;

/// <summary>
/// Request 1/83 to the game server: send it through Launch.session.
/// </summary>
public class make_C0153_DebugLogin
{
    public static NetworkPacket Make(string username, string pid, string password, string token)
    {
        return NetworkPacket.Make(0x01, 0x53, new { username, pid, password, token });
    }
}
