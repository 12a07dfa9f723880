using CrystalNetClient;

/// <summary>
/// Request 33/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C2103_Balance_TeamInfo
{
    public static NetworkPacket Make(long cid)
    {
        return NetworkPacket.Make(0x21, 0x03, new { cid });
    }
}
