/// <summary>
/// Shown while the ladder arena looks for an opponent: the search's reply (11/181) opens it, and
/// an opponent found gives way to TeamArenaRivalWindow.
/// </summary>
public class TeamArenaSearchWindow : PopupWindow<TeamArenaSearchWindow>
{
    protected override void OnOpen()
    {
        base.OnOpen();
        if (Singleton<ArenaCombatMgr>.Instance.fightID != 0)
        {
            DoClose();
            BaseWindowWrapper<TeamArenaRivalWindow>.Open();
        }
    }
}
