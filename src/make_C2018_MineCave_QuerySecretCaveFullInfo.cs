using CrystalNetClient;

/// <summary>
/// Request 32/24 to the game server: send it through Launch.session.
/// </summary>
public class make_C2018_MineCave_QuerySecretCaveFullInfo
{
    public static NetworkPacket Make(long cid)
    {
        return NetworkPacket.Make(0x20, 0x18, new { cid });
    }
}
