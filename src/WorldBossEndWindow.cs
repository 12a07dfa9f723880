/// <summary>
/// The end of a world boss fight: opened on a loss, and by BackBoss when the boss has been beaten.
/// </summary>
public class WorldBossEndWindow : PopupWindow<WorldBossEndWindow>
{
    public void BackBoss()
    {
        DoOpen();
    }
}
