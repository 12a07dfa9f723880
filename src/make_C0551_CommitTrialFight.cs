using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 5/81 to the game server: a trial's result, its time and score.
/// </summary>
public class make_C0551_CommitTrialFight
{
    public static NetworkPacket Make(int levelId, int battleTime, int score, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x05, 0x51, new { levelId, battleTime, score, checks });
    }
}
