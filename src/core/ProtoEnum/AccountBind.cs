namespace core.ProtoEnum
{
    /// <summary>
    /// Result of the bind requests (241/88-90).
    /// </summary>
    public enum AccountBind
    {
        successful = 0
    }
}
