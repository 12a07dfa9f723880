using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 10/62 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a3e_GuildWar_CommitFightRecord
{
    public static NetworkPacket Make(long fightId, core.ProtoEnum.FightResult result, core.FightReviewInfo.data review, List<core.FightCheck.data> checks, List<core.TDMineInfo.tdCardInfo> cardHp)
    {
        return NetworkPacket.Make(0x0a, 0x3e, new { fightId, result, review, checks, cardHp });
    }
}
