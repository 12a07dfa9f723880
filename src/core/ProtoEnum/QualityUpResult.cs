/*
 * Outcome codes of a card quality raise: 0 means success and 1 means the quality is already at its
 * maximum.
 */
namespace core.ProtoEnum
{
    /// <summary>
    /// S_CardQualityUpWithRune.result.
    /// </summary>
    public enum QualityUpResult
    {
        RESULT_SUCCEED = 0,
        FAIL_MAX_QUALITY = 1
    }
}
