using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/7: the portrait border changed.
    /// </summary>
    public class S_ChangePlayerIconBorder
    {
        public class data
        {
            public SettingResult ret;
            public int iconId;
            public int borderId;
        }
    }
}
