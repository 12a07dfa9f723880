using CrystalNetClient;

/// <summary>
/// Request 7/22 to the game server: send it through Launch.session.
/// </summary>
public class make_C0716_WorldBossAutoFight
{
    public static NetworkPacket Make(bool autoFight)
    {
        return NetworkPacket.Make(0x07, 0x16, new { autoFight });
    }
}
