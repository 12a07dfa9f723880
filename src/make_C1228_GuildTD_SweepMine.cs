using CrystalNetClient;

/// <summary>
/// Request 18/40 to the game server: send it through Launch.session.
/// </summary>
public class make_C1228_GuildTD_SweepMine
{
    public static NetworkPacket Make(int refMineId)
    {
        return NetworkPacket.Make(0x12, 0x28, new { refMineId });
    }
}
