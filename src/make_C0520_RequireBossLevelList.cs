using CrystalNetClient;

/// <summary>
/// Request 5/32 to the game server: send it through Launch.session.
/// </summary>
public class make_C0520_RequireBossLevelList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x20, new { });
    }
}
