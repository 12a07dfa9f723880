using CrystalNetClient;

/// <summary>
/// Request 23/5 to the game server: send it through Launch.session.
/// </summary>
public class make_C1705_GloryArenaInvest
{
    public static NetworkPacket Make(int serverId, long cid, int moneyType, int amount)
    {
        return NetworkPacket.Make(0x17, 0x05, new { serverId, cid, moneyType, amount });
    }
}
