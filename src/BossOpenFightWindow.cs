/// <summary>
/// The banner at the start of a boss fight; it closes by itself, and its close shows the boss
/// fight's start (ShowBossDungeon: the fight banner).
/// </summary>
public class BossOpenFightWindow : TimedWindow<BossOpenFightWindow>
{
    public BossOpenFightWindow() : base(1f)
    {
    }

    protected override void OnClose()
    {
        base.OnClose();
        Send.SendMsg(SendType.ShowBossDungeon);
    }
}
