using CrystalNetClient;

/// <summary>
/// Request 11/194 to the game server: send it through Launch.session.
/// </summary>
public class make_C0bc2_LadderArena_GiveUp
{
    public static NetworkPacket Make(int fightId)
    {
        return NetworkPacket.Make(0x0b, 0xc2, new { fightId });
    }
}
