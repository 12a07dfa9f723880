/// <summary>
/// The kind of a story level, by the ten-thousands of its id (1xxxx ordinary, 2xxxx elite, 3xxxx
/// hell, 4xxxx special, 5xxxx activity levels).
/// </summary>
public enum AdventureType
{
    Ordinary = 1,
    Elite = 2,
    Hell = 3,
    Special = 4,
    AT_ACTIVITY = 5
}
