using CrystalNetClient;

/// <summary>
/// Request 7/21 to the game server: send it through Launch.session.
/// </summary>
public class make_C0715_WorldBossDamageList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x07, 0x15, new { });
    }
}
