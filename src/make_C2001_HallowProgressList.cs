using CrystalNetClient;

/// <summary>
/// Request 32/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C2001_HallowProgressList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x20, 0x01, new { });
    }
}
