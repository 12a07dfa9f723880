using core.ProtoEnum;

namespace c2a
{
    /// <summary>
    /// Reply 241/88: a platform account was bound.
    /// </summary>
    public class R_AccountBind
    {
        public class data
        {
            public AccountBind result;
            public string platfrom;
            public string bindaccount;
        }
    }
}
