using System;
using System.Collections.Generic;

/// <summary>
/// One fight of the player's arena record: the other side, the outcome and what it changed.
/// </summary>
public class ArenaRecordInfo
{
    public long fightId = 0;
    //1 = 被挑战
    public int fightType = 0;
    //1 = 胜利
    public int result = 0;
    public long saveTime = 0;
    public int scoreDelta = 0;
    public int platinumDelta = 0;
    public ArenaInfo sideInfo = new ArenaInfo();

    public void SetData(core.FightReviewInfo.summary _info)
    {
        fightId = _info.fightId;
        fightType = _info.fightType;
        result = _info.result;
        saveTime = _info.saveTime;
        scoreDelta = _info.scoreDelta;
        platinumDelta = _info.platinumDelta;
        sideInfo = new ArenaInfo();
        core.PlayerRankInfo.data side = _info.sideInfo;
        sideInfo.SetPlayer(side.cid, side.serverId, side.name, side.icon, side.borderId, side.fightPower, side.teamLevel, side.vipLevel, side.guildName);
    }

    /// <summary>
    /// Newest first.
    /// </summary>
    public static int CompareRecord(ArenaRecordInfo _a, ArenaRecordInfo _b)
    {
        return _b.saveTime.CompareTo(_a.saveTime);
    }
}
