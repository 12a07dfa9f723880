using CrystalNetClient;

/// <summary>
/// Request 2/46 to the game server: send it through Launch.session.
/// </summary>
public class make_C022e_AccountMoveOut
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x2e, new { });
    }
}
