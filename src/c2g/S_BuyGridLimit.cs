using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/6: places were bought for cards, equipment or gems.
    /// </summary>
    public class S_BuyGridLimit
    {
        public class data
        {
            public bool success;
            public SettingType type;
        }
    }
}
