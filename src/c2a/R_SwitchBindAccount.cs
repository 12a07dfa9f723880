using core.ProtoEnum;

namespace c2a
{
    /// <summary>
    /// Reply 241/90, the answer to make_Af15a_SwitchBindAccount.
    /// </summary>
    public class R_SwitchBindAccount
    {
        public class data
        {
            public AccountBind result;
            public string deviceid;
        }
    }
}
