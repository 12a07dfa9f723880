using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 11/183 to the game server: send it through Launch.session.
/// </summary>
public class make_C0bb7_LadderArena_CommitRoundResult
{
    public static NetworkPacket Make(int fightId, int round, core.ProtoEnum.FightResult result, core.FightReviewInfo.data review, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x0b, 0xb7, new { fightId, round, result, review, checks });
    }
}
