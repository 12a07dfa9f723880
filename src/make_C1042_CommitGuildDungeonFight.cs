using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 16/66 to the game server: a guild dungeon level's result, its monsters' health left.
/// </summary>
public class make_C1042_CommitGuildDungeonFight
{
    public static NetworkPacket Make(int levelId, List<core.GuildLevelMob.data> mobs, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x10, 0x42, new { levelId, mobs, checks });
    }
}
