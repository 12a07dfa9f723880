/*
 * Packs a guild mine fight's outcome, the cards used, the fight checks, the card health and a
 * fight review into request 18/34.
 */
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 18/34 to the game server: send it through Launch.session.
/// </summary>
public class make_C1222_GuildTD_CommitFightResult
{
    public static NetworkPacket Make(long fightId, long ownerCid, int mineId, core.ProtoEnum.FightResult result, long mercenaryId, List<long> useCards, List<core.FightCheck.data> checks, core.TDMineInfo.tdCardList cardHp, core.FightReviewInfo.data review)
    {
        // The anonymous object takes its member names from the parameters, so renaming a parameter
        // renames the field sent.
        return NetworkPacket.Make(0x12, 0x22, new { fightId, ownerCid, mineId, result, mercenaryId, useCards, checks, cardHp, review });
    }
}
