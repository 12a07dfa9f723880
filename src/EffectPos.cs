/// <summary>
/// Where on an actor a buff's effect plays.
/// </summary>
public enum EffectPos
{
    Head,
    Chest,
    Foot,
}
