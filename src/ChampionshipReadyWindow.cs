using UnityEngine;

/// <summary>
/// The championship room of a player who has entered one: the opponent of his group (21/36) and a
/// fight against him (21/7).
/// </summary>
public class ChampionshipReadyWindow : PopupWindow<ChampionshipReadyWindow>
{
    private UIPlayerGroup defender = new UIPlayerGroup();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        defender.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Fight").onClick,
            () => Session.session.Send(make_C1507_JinBiaoSaiBeginFight.Make()));
    }

    public void OpenWindow()
    {
        DoOpen();
        Championship.GroupInfo group = Singleton<ChampionshipMgr>.Instance.GetCurrentGroupInfo();
        defender.SetGroupValue(group != null ? Singleton<ChampionshipMgr>.Instance.roomInfo.GetArenaInfo(group.GetDefender()) : null);
    }
}
