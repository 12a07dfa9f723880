using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 5/5 to the game server: a level's result, won with its stars or lost.
/// </summary>
public class make_C0505_CommitLevelFight
{
    public static NetworkPacket Make(int levelId, bool win, int star, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x05, 0x05, new { levelId, win, star, checks });
    }
}
