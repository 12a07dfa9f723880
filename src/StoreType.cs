/// <summary>
/// A store paid in a feature's own currency (ShopStaticWindow): the arena, ladder (team arena),
/// honor arena, balance arena, guild, maze and arena-center salary stores.
/// </summary>
public enum StoreType
{
    Arena,
    TEAMARENA,
    Store_Honor,
    BalanceArena,
    Guild,
    Maze,
    Salary,
}
