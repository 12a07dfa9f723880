namespace core.ProtoEnum
{
    /// <summary>
    /// Result of the red upgrade replies; SUCCESSED and REDUP_GRADE_OK are the same code.
    /// </summary>
    public enum RedUpGradeResult
    {
        SUCCESSED = 0,
        REDUP_GRADE_OK = 0
    }
}
