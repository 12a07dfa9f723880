namespace core.ProtoEnum
{
    /// <summary>
    /// The common result code. Every success name the code uses is the same code 0.
    /// </summary>
    public enum GeneralErrorResult
    {
        SUCCESS = 0,
        Succeed = 0,
        Success = 0,
        Succe = 0,
        OK = 0,
        Ok = 0,
        GeneralOK = 0,
        GR_OK = 0,
        GEC_SUCCESS = 0,
        ErrorResultOK = 0,
        _GamePlayResultSuccess = 0,
        general_success = 0,
        GeneralErrorResult_Success = 0,
        MineDigCountOut = 1
    }
}
