using CrystalNetClient;

/// <summary>
/// Request 22/33 to the game server: send it through Launch.session.
/// </summary>
public class make_C1621_WorldBossDamageRewardPanel
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x16, 0x21, new { });
    }
}
