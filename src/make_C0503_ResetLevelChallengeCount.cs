using CrystalNetClient;

/// <summary>
/// Request 5/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C0503_ResetLevelChallengeCount
{
    public static NetworkPacket Make(int levelId)
    {
        return NetworkPacket.Make(0x05, 0x03, new { levelId });
    }
}
