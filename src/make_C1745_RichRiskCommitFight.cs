using CrystalNetClient;

/// <summary>
/// Request 23/69 to the game server: send it through Launch.session.
/// </summary>
public class make_C1745_RichRiskCommitFight
{
    public static NetworkPacket Make(int result)
    {
        return NetworkPacket.Make(0x17, 0x45, new { result });
    }
}
