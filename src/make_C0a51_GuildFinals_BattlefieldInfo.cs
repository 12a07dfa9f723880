using CrystalNetClient;

/// <summary>
/// Request 10/81 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a51_GuildFinals_BattlefieldInfo
{
    public static NetworkPacket Make(int matchType)
    {
        return NetworkPacket.Make(0x0a, 0x51, new { matchType });
    }
}
