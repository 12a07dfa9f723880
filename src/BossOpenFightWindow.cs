/// <summary>
/// The banner at the start of a boss fight; it closes by itself.
/// </summary>
public class BossOpenFightWindow : TimedWindow<BossOpenFightWindow>
{
    public BossOpenFightWindow() : base(1f)
    {
    }
}
