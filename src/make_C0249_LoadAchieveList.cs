using CrystalNetClient;

/// <summary>
/// Request 2/73 to the game server: send it through Launch.session.
/// </summary>
public class make_C0249_LoadAchieveList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x49, new { });
    }
}
