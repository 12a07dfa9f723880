using CrystalNetClient;

/// <summary>
/// Request 25/5 to the game server: send it through Launch.session.
/// </summary>
public class make_C1905_SearchLevel_PlayerInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x19, 0x05, new { });
    }
}
