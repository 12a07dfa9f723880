namespace core
{
    /// <summary>
    /// A friend's state.
    /// </summary>
    public class FriendInfo
    {
        public class data
        {
            public bool recvEnable;
            public bool sendEnable;
            public long cid;
        }
    }
}
