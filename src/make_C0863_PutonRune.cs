using CrystalNetClient;

/// <summary>
/// Request 8/99 to the game server: put the owned rune a card's quality needs on its slot (1 to 5).
/// </summary>
public class make_C0863_PutonRune
{
    public static NetworkPacket Make(long cardSid, int slot)
    {
        return NetworkPacket.Make(0x08, 0x63, new { cardSid, slot });
    }
}
