using System.Collections.Generic;

/// <summary>
/// A fate of a card (one id of RefCard.FateID) and whether it is open. A fate names a partner: a
/// card (by config id) or a piece of equipment (by equipId). It opens when the card is in the team
/// with a card of that id, or wears that equipment (see CardTeamData.CheckWillOpenFate).
/// </summary>
public class FateData
{
    public bool fateOpen;

    public FateData(int _fateId, long _cardSid, List<EquipInfo> _equips, CardTeamData _team)
    {
        bool partnerInTeam = _team != null && _team.IsExistTeamBySid(_cardSid) && _team.IsExistTeamByRefID(_fateId);
        bool equipWorn = _equips != null && _equips.Exists(equip => equip.equipId == _fateId);
        fateOpen = partnerInTeam || equipWorn;
    }
}
