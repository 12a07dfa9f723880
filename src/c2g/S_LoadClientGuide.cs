namespace c2g
{
    /// <summary>
    /// Reply 2/25, the answer to make_C0219_LoadClientGuide.
    /// </summary>
    public class S_LoadClientGuide
    {
        public class data
        {
            public int groupId;
            public string triggerList;
            public string finishList;
        }
    }
}
