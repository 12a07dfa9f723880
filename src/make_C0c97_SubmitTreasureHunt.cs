using CrystalNetClient;

/// <summary>
/// Request 12/151 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c97_SubmitTreasureHunt
{
    public static NetworkPacket Make(int times)
    {
        return NetworkPacket.Make(0x0c, 0x97, new { times });
    }
}
