using CrystalNetClient;

/// <summary>
/// Request 2/120 to the game server: send it through Launch.session.
/// </summary>
public class make_C0278_PickUpLoginPrize
{
    public static NetworkPacket Make(int type, int dayIdx)
    {
        return NetworkPacket.Make(0x02, 0x78, new { type, dayIdx });
    }
}
