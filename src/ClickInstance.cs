/// <summary>
/// What a tutorial hand (TeachCommand.ShowHand, its parameter) points at: the ground to walk to,
/// the monster, or the first, second or third helper's skill.
/// </summary>
public enum ClickInstance
{
    Ground = 0,
    Mob = 1,
    One = 2,
    Two = 3,
    Three = 4,
}
