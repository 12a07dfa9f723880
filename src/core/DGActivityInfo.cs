namespace core
{
    /// <summary>
    /// Values of a dream gift in the dream gift replies, each named in two ways.
    /// </summary>
    public class DGActivityInfo
    {
        public enum GiftLabel
        {
            DGGL_Sell = 1,
            LimitTime = 1,
            Permanent = 2
        }

        public enum GiftType
        {
            DGGT_Normal = 0,
            Normal = 0,
            DGGT_Daily = 1,
            Daily = 1,
            DGGT_Weekly = 2,
            Week = 2
        }
    }
}
