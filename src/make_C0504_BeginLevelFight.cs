using CrystalNetClient;

/// <summary>
/// Request 5/4 to the game server: a level's fight begins (useTeam: with the saved team).
/// </summary>
public class make_C0504_BeginLevelFight
{
    public static NetworkPacket Make(int levelId, bool useTeam)
    {
        return NetworkPacket.Make(0x05, 0x04, new { levelId, useTeam });
    }
}
