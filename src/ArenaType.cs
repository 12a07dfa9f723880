/// <summary>
/// Which honor arena the player is in (the glory arena info's arenaType, core.ProtoEnum.WorldArenaType):
/// the final (high-end) arena or the low-level one.
/// </summary>
public static class ArenaType
{
    public const int FinalArena = 0;
    public const int LowArena = 1;
}
