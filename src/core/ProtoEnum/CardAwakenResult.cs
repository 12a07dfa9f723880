/*
 * Names the card awaken reply's result codes; 0 means success.
 */
namespace core.ProtoEnum
{
    /// <summary>
    /// S_CardAwaken.result.
    /// </summary>
    public enum CardAwakenResult
    {
        RESULT_SUCCEED = 0
    }
}
