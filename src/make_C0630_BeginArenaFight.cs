using CrystalNetClient;

/// <summary>
/// Request 6/48 to the game server: send it through Launch.session.
/// </summary>
public class make_C0630_BeginArenaFight
{
    public static NetworkPacket Make(long defenderCid)
    {
        return NetworkPacket.Make(0x06, 0x30, new { defenderCid });
    }
}
