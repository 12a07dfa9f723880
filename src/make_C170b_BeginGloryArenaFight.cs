using CrystalNetClient;

/// <summary>
/// Request 23/11 to the game server: send it through Launch.session.
/// </summary>
public class make_C170b_BeginGloryArenaFight
{
    public static NetworkPacket Make(int serverId, long defenderCid, int rank)
    {
        return NetworkPacket.Make(0x17, 0x0b, new { serverId, defenderCid, rank });
    }
}
