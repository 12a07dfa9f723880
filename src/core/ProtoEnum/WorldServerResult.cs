namespace core.ProtoEnum
{
    /// <summary>
    /// Result of the honor arena replies; _WSR_SUCCESS, SUCCESS and succeed are the same code.
    /// </summary>
    public enum WorldServerResult
    {
        _WSR_SUCCESS = 0,
        SUCCESS = 0,
        succeed = 0,
        WAIT_LIST_SIZE_NOT_EQUAL = 1
    }
}
