/*
 * Shows a team's power and one card slot per battle and reserve place. Slot i is the child named i
 * under Grd_Card. Slots past BattleCount take reserve cards.
 */
using UnityEngine;

/// <summary>
/// A team at a glance: its power and its cards (the battle cards, then the reserve ones unless
/// left out).
/// </summary>
public class UITeamDataGroup : UIGroup
{
    UILabelEx power;
    readonly UIBaseCardGroup[] cards = new UIBaseCardGroup[CardTeamData.BattleCount + CardTeamData.ReserveCount];

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        power = _parent.GetChildControl<UILabelEx>("Lbl_Power");
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = new UIBaseCardGroup();
            cards[i].InitGroup(_parent.GetChildControl<Transform>("Grd_Card/" + i).gameObject);
        }
    }

    public void SetGroupValue(CardTeamData _team, bool _showReserve = true)
    {
        power.text = _team.GetTeamPower().ToString();
        for (int i = 0; i < cards.Length; i++)
        {
            // reserve is negative for battle slots. If BattleCount were 5, slot 7 would show
            // recordReserve[2]. Empty places, and every reserve slot when _showReserve is false,
            // get a null card.
            int reserve = i - CardTeamData.BattleCount;
            CardInfo card = null;
            if (reserve < 0)
                card = i < _team.recordBattle.Count ? _team.recordBattle[i] : null;
            else if (_showReserve && reserve < _team.recordReserve.Count)
                card = _team.recordReserve[reserve];
            cards[i].SetCardGroupValue(card);
        }
    }
}
