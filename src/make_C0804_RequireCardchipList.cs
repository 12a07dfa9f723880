using CrystalNetClient;

/// <summary>
/// Request 8/4 to the game server: send it through Launch.session.
/// </summary>
public class make_C0804_RequireCardchipList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x08, 0x04, new { });
    }
}
