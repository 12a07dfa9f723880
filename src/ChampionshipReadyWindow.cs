using UnityEngine;

/// <summary>
/// The championship room of a player who has entered one: its number and the opponent his group
/// pairs him with, from the room ChampionshipMgr holds (21/36). The fight's begin request, whose
/// reply ArenaCombatMgr takes (21/7), is nowhere in the code.
/// </summary>
public class ChampionshipReadyWindow : PopupWindow<ChampionshipReadyWindow>
{
    UILabelEx room;
    UILabelEx enemyName;
    UILabelEx enemyPower;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        room = uiPrefab.GetChildControl<UILabelEx>("Lbl_Room");
        enemyName = uiPrefab.GetChildControl<UILabelEx>("Lbl_EnemyName");
        enemyPower = uiPrefab.GetChildControl<UILabelEx>("Lbl_EnemyPower");
    }

    public void OpenWindow()
    {
        room.text = Singleton<ChampionshipMgr>.Instance.playerInfo.roomNo.ToString();
        // As ArenaCombatMgr's begin reply does, the player fights his group's defender.
        Championship.GroupInfo group = Singleton<ChampionshipMgr>.Instance.GetCurrentGroupInfo();
        ArenaInfo enemy = group == null ? null : Singleton<ChampionshipMgr>.Instance.roomInfo.GetArenaInfo(group.GetDefender());
        enemyName.text = enemy == null ? string.Empty : enemy.name;
        enemyPower.text = enemy == null ? string.Empty : enemy.fightPower.ToString();
        DoOpen();
    }
}
