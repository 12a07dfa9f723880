using CrystalNetClient;

/// <summary>
/// Request 23/96 to the game server: send it through Launch.session.
/// </summary>
public class make_C1760_Puzzle_ReqInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x60, new { });
    }
}
