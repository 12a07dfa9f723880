/// <summary>
/// The four mine caves; the value is the cave id the C20xx requests carry.
/// </summary>
public enum MineCaveType
{
    Ice = 1,
    Desert = 2,
    Cave = 3,
    Hell = 4,
}
