using System;
using System.Collections.Generic;

/// <summary>
/// A balance-arena player: the own player (with attack and defence teams) or an opponent, a
/// revenge target or a rank row.
/// </summary>
public class BalanceArenaInfo : ArenaOpponentInfo
{
    //击败他可获得的金币和积分
    public int canGetCoin = 0;
    public int canGetScore = 0;
    //今天已获得的金币
    public int todayGetCoin = 0;
    //防守阵容的平衡卡id, 0 = 空位
    public List<int> cardIDList = new List<int>();
    public BalanceTeamData defendTeam = new BalanceTeamData();
    public BalanceTeamData attackTeam = new BalanceTeamData();

    public void SetData(core.Balance.player _info)
    {
        SetPlayer(_info.cid, _info.serverId, _info.name, _info.icon, _info.borderId, _info.fightPower, _info.teamLevel, _info.vipLevel, _info.guildName);
        score = _info.score;
        ranking = _info.rank;
        winTime = _info.winTimes;
        loseTime = _info.lossTimes;
        canGetCoin = _info.canGetCoin;
        canGetScore = _info.canGetScore;
        todayGetCoin = _info.todayGetCoin;
        cardIDList = new List<int>(_info.cardIds);
    }
}
