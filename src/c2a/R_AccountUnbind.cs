using core.ProtoEnum;

namespace c2a
{
    /// <summary>
    /// Reply 241/89, the answer to make_Af159_AccountUnbind.
    /// </summary>
    public class R_AccountUnbind
    {
        public class data
        {
            public AccountBind result;
            public string platfrom;
        }
    }
}
