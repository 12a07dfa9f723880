using CrystalNetClient;

/// <summary>
/// Request 12/33 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c21_RequireLevelReward
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0x21, new { });
    }
}
