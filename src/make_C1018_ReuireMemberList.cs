using CrystalNetClient;

/// <summary>
/// Request 16/24 to the game server: send it through Launch.session.
/// </summary>
public class make_C1018_ReuireMemberList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x18, new { });
    }
}
