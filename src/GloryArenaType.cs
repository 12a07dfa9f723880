/// <summary>
/// Which glory arena a team is for (the arena info's arenaType): none, the honor arena, or the
/// low-level one.
/// </summary>
public enum GloryArenaType
{
    None = 0,
    Honor = 1,
    LowLevel = 2,
}
