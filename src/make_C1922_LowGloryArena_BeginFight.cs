using CrystalNetClient;

/// <summary>
/// Request 25/34 to the game server: send it through Launch.session.
/// </summary>
public class make_C1922_LowGloryArena_BeginFight
{
    public static NetworkPacket Make(int serverId, long defenderCid, int rank)
    {
        return NetworkPacket.Make(0x19, 0x22, new { serverId, defenderCid, rank });
    }
}
