namespace core.ProtoEnum
{
    /// <summary>
    /// Which honor arena: the senior one or the lower one.
    /// </summary>
    public enum WorldArenaType
    {
        NORMAL = 0,
        LOWLEVEL = 1
    }
}
