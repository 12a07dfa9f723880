using CrystalNetClient;

/// <summary>
/// Request 3/50 to the game server: send it through Launch.session.
/// </summary>
public class make_C0332_HireMercenary
{
    public static NetworkPacket Make(long cid)
    {
        return NetworkPacket.Make(0x03, 0x32, new { cid });
    }
}
