using CrystalNetClient;

/// <summary>
/// Request 16/100 to the game server: send it through Launch.session.
/// </summary>
public class make_C1064_LevelCompeteClose
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x64, new { });
    }
}
