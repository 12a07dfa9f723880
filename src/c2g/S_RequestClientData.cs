/*
 * Returns a typed text value with three purchase limits for cards, equipment and gems; value
 * starts as an empty string.
 */
namespace c2g
{
    /// <summary>
    /// Reply 11/3, the answer to make_C0b03_RequestClientData.
    /// </summary>
    public class S_RequestClientData
    {
        public class data
        {
            public int type;
            public string value = string.Empty;
            public int buyCardLimitNum;
            public int buyEquipLimitNum;
            public int buyGemLimitNum;
        }
    }
}
