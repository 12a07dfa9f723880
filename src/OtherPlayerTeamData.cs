using System;
using System.Collections.Generic;

/// <summary>
/// Another player's defence team as a fight reply carries it: the player and his cards.
/// </summary>
public class OtherPlayerTeamData
{
    public ArenaFightInfo fightInfo = new ArenaFightInfo();
    public CardTeamData teamData = null;
    private TeamType type;

    public OtherPlayerTeamData(TeamType _type)
    {
        type = _type;
    }

    public void SetData(core.OtherPlayerTeam.data _info)
    {
        fightInfo = OtherPlayerMgr.ToFightInfo(_info);
        teamData = new CardTeamData(type, _info.cards);
    }
}
