using CrystalNetClient;

/// <summary>
/// Request 24/2 to the game server: level a guardian up with its experience.
/// </summary>
public class make_C1802_GuardianLevelUp
{
    public static NetworkPacket Make(long sid)
    {
        return NetworkPacket.Make(0x18, 0x02, new { sid });
    }
}
