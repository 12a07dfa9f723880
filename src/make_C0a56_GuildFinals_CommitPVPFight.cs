using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 10/86 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a56_GuildFinals_CommitPVPFight
{
    public static NetworkPacket Make(long fightId, core.ProtoEnum.FightResult result, int killCount, core.FightReviewInfo.data review, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x0a, 0x56, new { fightId, result, killCount, review, checks });
    }
}
