/// <summary>
/// Which glory arena a team is for, numbered as the arena info's arenaType (0 the high-end honor
/// arena, 1 the low-level one); None is no glory arena.
/// </summary>
public enum GloryArenaType
{
    None = -1,
    Honor = 0,
    LowLevel = 1,
}
