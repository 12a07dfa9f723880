using CrystalNetClient;

/// <summary>
/// Request 10/50 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a32_GuildWar_BeginPlunderFight
{
    public static NetworkPacket Make(int strongholdId)
    {
        return NetworkPacket.Make(0x0a, 0x32, new { strongholdId });
    }
}
