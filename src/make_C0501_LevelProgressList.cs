using CrystalNetClient;

/// <summary>
/// Request 5/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0501_LevelProgressList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x01, new { });
    }
}
