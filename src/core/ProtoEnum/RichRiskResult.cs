namespace core.ProtoEnum
{
    /// <summary>
    /// Result of the barrier arena replies; GIF_SUCCESS (the player info answer) is the same code as SUCCESS.
    /// </summary>
    public enum RichRiskResult
    {
        SUCCESS = 0,
        GIF_SUCCESS = 0
    }
}
