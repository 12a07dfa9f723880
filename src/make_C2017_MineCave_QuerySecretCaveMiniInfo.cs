using CrystalNetClient;

/// <summary>
/// Request 32/23 to the game server: send it through Launch.session.
/// </summary>
public class make_C2017_MineCave_QuerySecretCaveMiniInfo
{
    public static NetworkPacket Make(long cid)
    {
        return NetworkPacket.Make(0x20, 0x17, new { cid });
    }
}
