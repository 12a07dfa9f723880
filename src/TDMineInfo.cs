using System.Collections.Generic;

/// <summary>
/// A tower-defence mine held by a player: the mine (RefTDMine id), its owner and the three
/// defence teams an attacker fights. Its card health types are the protocol's, so
/// TDMineInfo.tdCardInfo names core.TDMineInfo.tdCardInfo.
/// </summary>
public class TDMineInfo : core.TDMineInfo
{
    private static readonly TeamType[] TeamTypes = { TeamType.GuildTDTeam1, TeamType.GuildTDTeam2, TeamType.GuildTDTeam3 };

    public int mineId;
    public ArenaFightInfo ownerInfo = new ArenaFightInfo();
    public TDDefenceTeam[] tdDefenceTeams = new TDDefenceTeam[0];
    //已出战攻打过本矿的卡牌
    public List<long> useCards = new List<long>();

    public void SetData(core.TDMine.data _data)
    {
        mineId = _data.mineId;
        useCards = _data.useCards;
        ownerInfo = OtherPlayerMgr.ToFightInfo(_data.owner);
        tdDefenceTeams = new TDDefenceTeam[_data.teams.Count];
        for (int i = 0; i < _data.teams.Count; i++)
        {
            OtherPlayerTeamData team = new OtherPlayerTeamData(TeamTypes[i]);
            team.SetData(_data.teams[i]);
            tdDefenceTeams[i] = new TDDefenceTeam();
            tdDefenceTeams[i].team = team.teamData;
            tdDefenceTeams[i].guardianInfo = team.fightInfo.guardianInfo;
        }
    }
}
