using CrystalNetClient;

/// <summary>
/// Request 6/114 to the game server, the sky arena's fight: the server picks the opponent and
/// answers 6/114 (c2g.S_BeginTJArenaFight).
/// </summary>
public class make_C0672_BeginTJArenaFight
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x06, 0x72, new { });
    }
}
