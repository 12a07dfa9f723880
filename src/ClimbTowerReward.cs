using UnityEngine;

/// <summary>
/// The endless tower's sweep waiting to be collected: the floors swept, from the one the sweep
/// began at up to the player's floor.
/// </summary>
public class ClimbTowerReward : PopupWindow<ClimbTowerReward>
{
    UILabelEx content;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
    }

    public void OpenWnd(int _beginLevel)
    {
        content.text = GameMessage.GetLang("ClimbTowerSweepFloors", _beginLevel, PluginSingleton<EndlessLevelMgr>.Instance.progressInfo.data.level);
        DoOpen();
    }
}
