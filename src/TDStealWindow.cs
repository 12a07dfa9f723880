using UnityEngine;

/// <summary>
/// The tower defence steal screen: the mine to attack (GuildTDMgr's challenged mine), its owner and
/// his three defence teams; Btn_Fight attacks it with the guild team and its hired card, if any
/// (ArenaCombatMgr.Send_BeginTDPlunderFight). A lost attack's retry comes back to this screen.
/// </summary>
public class TDStealWindow : PopupWindow<TDStealWindow>
{
    UILabelEx owner;
    readonly UITeamDataGroup[] teamViews = new UITeamDataGroup[3];

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        owner = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        for (int i = 0; i < teamViews.Length; i++)
        {
            teamViews[i] = new UITeamDataGroup();
            teamViews[i].InitGroup(uiPrefab.GetChildControl<Transform>("Team" + (i + 1)).gameObject);
        }
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Fight").onClick, Fight);
    }

    public void OpenStealWindow()
    {
        TDMineInfo mine = PluginSingleton<GuildTDMgr>.Instance.GetChallengeMine(TDMapViewType.SELF);
        owner.text = mine.ownerInfo.name;
        for (int i = 0; i < teamViews.Length; i++)
        {
            teamViews[i].parent.SetActive(i < mine.tdDefenceTeams.Length);
            if (i < mine.tdDefenceTeams.Length)
                teamViews[i].SetGroupValue(mine.tdDefenceTeams[i].team);
        }
        WindowManager.Instance.OpenAndRecordAllOpen<TDStealWindow>(this);
    }

    void Fight()
    {
        MercenaryCard hired = PluginSingleton<CardTeamMgr>.Instance.guildTeam.IsExistMercenaryCard();
        Singleton<ArenaCombatMgr>.Instance.Send_BeginTDPlunderFight(hired != null ? hired.sId : 0);
    }
}
