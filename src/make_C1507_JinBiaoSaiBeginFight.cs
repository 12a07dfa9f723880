using CrystalNetClient;

/// <summary>
/// Request 21/7 to the game server: send it through Launch.session.
/// </summary>
public class make_C1507_JinBiaoSaiBeginFight
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x15, 0x07, new { });
    }
}
