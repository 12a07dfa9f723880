using CrystalNetClient;

/// <summary>
/// Request 3/8 to the game server: send it through Launch.session.
/// </summary>
public class make_C0308_GetCardTeam
{
    public static NetworkPacket Make(TeamType type)
    {
        return NetworkPacket.Make(0x03, 0x08, new { type });
    }
}
