using CrystalNetClient;

/// <summary>
/// Request 2/42 to the game server: send it through Launch.session.
/// </summary>
public class make_C022a_BuySkillPoint
{
    public static NetworkPacket Make(int times)
    {
        return NetworkPacket.Make(0x02, 0x2a, new { times });
    }
}
