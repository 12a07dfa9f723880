using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 2/0, the answer to make_C0200_EnterGame.
    /// </summary>
    public class S_EnterGame
    {
        public class data
        {
            public LoginResult result;
            public int enterLevel;
        }
    }
}
