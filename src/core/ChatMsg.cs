namespace core
{
    /// <summary>
    /// A chat message (pushed as 14/4): its ChatType, the sender (no name: a system notice), the
    /// time (seconds), its text and the raw content that may hold a link.
    /// </summary>
    public class ChatMsg
    {
        public class data
        {
            public int chatType;
            public long cid;
            public string name = string.Empty;
            public int icon;
            public int borderId;
            public int vipLevel;
            public int sendTime;
            public string message = string.Empty;
            public string content = string.Empty;
        }
    }
}
