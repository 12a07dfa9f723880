using CrystalNetClient;

/// <summary>
/// Request 16/65 to the game server: send it through Launch.session.
/// </summary>
public class make_C1041_QueryGuildLevelList
{
    public static NetworkPacket Make(int refID)
    {
        return NetworkPacket.Make(0x10, 0x41, new { refID });
    }
}
