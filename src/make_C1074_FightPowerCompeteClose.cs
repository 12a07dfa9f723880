using CrystalNetClient;

/// <summary>
/// Request 16/116 to the game server: send it through Launch.session.
/// </summary>
public class make_C1074_FightPowerCompeteClose
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x74, new { });
    }
}
