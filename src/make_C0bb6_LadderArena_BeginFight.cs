using CrystalNetClient;

/// <summary>
/// Request 11/182 to the game server: send it through Launch.session.
/// </summary>
public class make_C0bb6_LadderArena_BeginFight
{
    public static NetworkPacket Make(int fightId)
    {
        return NetworkPacket.Make(0x0b, 0xb6, new { fightId });
    }
}
