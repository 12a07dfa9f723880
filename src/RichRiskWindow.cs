/*
 * Shows the opponent standing on the current map node and, on challenge, opens the team window
 * against him. When OtherPlayerMgr has no team cached for him, it fetches that team first.
 */
using UnityEngine;

/// <summary>
/// The rich risk map screen, opened once the map has arrived: the opponent on the node the player
/// stands on (RichRiskMgr.currentNode), whose challenge opens the barrier team against his team.
/// </summary>
public class RichRiskWindow : ScreenWindow<RichRiskWindow>
{
    private UIPlayerGroup playerGroup = new UIPlayerGroup();
    private UILabel lblPower;
    private ArenaOpponentInfo opponent;

    public RichRiskWindow() : base(ToggleWindow.RichRisk)
    {
    }

    public static void OpenRichRiskWindow()
    {
        instance.OpenScreen();
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Node/Prefab_PlayerGroup").gameObject);
        lblPower = uiPrefab.GetChildControl<UILabel>("Container_Node/Lbl_Power");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Container_Node/Btn_Fight").onClick, TryOpenTeamWindow);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        opponent = new ArenaOpponentInfo();
        // Rebuilt on each open from RichRiskMgr.currentNode, which has to be set before the screen
        // opens.
        opponent.SetData(PluginSingleton<RichRiskMgr>.Instance.currentNode.avatar);
        playerGroup.SetGroupValue(opponent);
        lblPower.text = opponent.fightPower.ToString();
    }

    private void TryOpenTeamWindow()
    {
        // Looks for his normal team on the server chosen at login.
        CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(Singleton<LoginMgr>.Instance.selectServer, opponent.cid, TeamType.Normal);
        if (team != null)
        {
            BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(TeamType.ChouseBarrier, team, opponent);
        }
        else
        {
            Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(Singleton<LoginMgr>.Instance.selectServer, opponent.cid, TeamType.Normal);
            // The query is sent first and the retry is added as a one-shot listener, so when the
            // reply arrives this method runs once more and finds the cached team.
            EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, TryOpenTeamWindow, true);
        }
    }
}
