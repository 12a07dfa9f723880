/// <summary>
/// The "fight" banner at the start of a fight; it closes by itself, and the fight goes on from its
/// close callbacks.
/// </summary>
public class OpenFightWindow : TimedWindow<OpenFightWindow>
{
    public OpenFightWindow() : base(1f)
    {
    }
}
