using UnityEngine;

/// <summary>
/// The tip of another player's team: the player and his team (the reserve cards too unless left
/// out).
/// </summary>
public abstract class TeamTips<T> : ToolTips<T> where T : TeamTips<T>, new()
{
    readonly UIPlayerGroup playerGroup = new UIPlayerGroup();
    readonly UITeamDataGroup teamGroup = new UITeamDataGroup();

    protected TeamTips()
    {
        playerGroup.InitGroup(tips.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
        teamGroup.InitGroup(tips.GetChildControl<Transform>("Container_Team").gameObject);
    }

    public void ShowTeamTips(GameObject _target, UIWidget.Pivot _pivot, CardTeamData _team, ArenaInfo _player, bool _showReserve = true)
    {
        playerGroup.SetGroupValue(_player);
        teamGroup.SetGroupValue(_team, _showReserve);
        ShowAt(_target, _pivot);
    }
}
