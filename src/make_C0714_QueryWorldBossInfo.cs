using CrystalNetClient;

/// <summary>
/// Request 7/20 to the game server: send it through Launch.session.
/// </summary>
public class make_C0714_QueryWorldBossInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x07, 0x14, new { });
    }
}
