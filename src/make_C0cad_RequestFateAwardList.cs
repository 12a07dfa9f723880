using CrystalNetClient;

/// <summary>
/// Request 12/173 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cad_RequestFateAwardList
{
    public static NetworkPacket Make(long cardSid, bool isTen, bool useItem)
    {
        return NetworkPacket.Make(0x0c, 0xad, new { cardSid, isTen, useItem });
    }
}
