using UnityEngine;

/// <summary>
/// The end of a world boss fight: opened on a loss (the team fallen, or the fight left), and by
/// BackBoss when the boss has been beaten. It shows the damage the team dealt in the fight
/// (DungeonMgr's damage table) and the rank of the last damage list (7/21); Btn_Return goes back
/// to the city.
/// </summary>
public class WorldBossEndWindow : PopupWindow<WorldBossEndWindow>
{
    UILabelEx lblDamage;
    UILabelEx lblRank;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        lblDamage = uiPrefab.GetChildControl<UILabelEx>("Lbl_Damage");
        lblRank = uiPrefab.GetChildControl<UILabelEx>("Lbl_Rank");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Return").onClick, BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        float damage = 0;
        foreach (DamageInfo info in Singleton<DungeonMgr>.Instance.attackerDamageList.Values)
        {
            damage += info.resultValue;
        }
        lblDamage.text = GameMessage.GetLang("WorldBossDamage", (long)damage);
        lblRank.text = GameMessage.GetLang("WorldBossRank", Singleton<WorldBossMgr>.Instance.rank);
    }

    public void BackBoss()
    {
        DoOpen();
    }
}
