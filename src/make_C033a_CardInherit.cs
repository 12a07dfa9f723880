using CrystalNetClient;

/// <summary>
/// Request 3/58 to the game server: the giving card passes its growth on to the receiving card.
/// </summary>
public class make_C033a_CardInherit
{
    public static NetworkPacket Make(long fromCardSid, long toCardSid)
    {
        return NetworkPacket.Make(0x03, 0x3a, new { fromCardSid, toCardSid });
    }
}
