using CrystalNetClient;

/// <summary>
/// Request 5/80 to the game server: send it through Launch.session.
/// </summary>
public class make_C0550_QueryTrialInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x50, new { });
    }
}
