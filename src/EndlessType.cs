/// <summary>
/// The kind of an endless-tower floor, which decides the dungeon it is fought in.
/// </summary>
public enum EndlessType
{
    ET_Combination = 0,
    ET_Curse = 1,
    ET_Hunt = 2,
    ET_Gender = 3,
    ET_Protect = 4,
}
