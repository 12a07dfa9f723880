using UnityEngine;

/// <summary>
/// The ladder arena opponent found: who he is, a fight that begins the ladder fight (11/182) and a
/// give-up (11/194).
/// </summary>
public class TeamArenaRivalWindow : PopupWindow<TeamArenaRivalWindow>
{
    private UIPlayerGroup rival = new UIPlayerGroup();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rival.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Fight").onClick, Singleton<ArenaCombatMgr>.Instance.Send_BeginLadderArenaFight);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_GiveUp").onClick, Singleton<ArenaCombatMgr>.Instance.SendLadderArenaGiveUp);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        rival.SetGroupValue(Singleton<ArenaCombatMgr>.Instance.defenderInfo);
    }
}
