/*
 * Star level-up outcome codes; the only code named is 0, success.
 */
namespace core.ProtoEnum
{
    /// <summary>
    /// S_CardStarLevelUp.result.
    /// </summary>
    public enum StarLevelUpResult
    {
        RESULT_SUCCEED = 0
    }
}
