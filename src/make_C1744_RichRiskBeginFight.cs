using CrystalNetClient;

/// <summary>
/// Request 23/68 to the game server: send it through Launch.session.
/// </summary>
public class make_C1744_RichRiskBeginFight
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x44, new { });
    }
}
