/// <summary>
/// The state of a dig slot in a mine cave, and of the secret cave: nothing there (locked), being
/// dug (open), dug out (closed).
/// </summary>
public enum MineSlotState
{
    NULL = 0,
    Normal = 1,
    Mined = 2,
}
