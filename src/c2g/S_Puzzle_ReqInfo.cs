namespace c2g
{
    /// <summary>
    /// Reply 23/96, the answer to make_C1760_Puzzle_ReqInfo.
    /// </summary>
    public class S_Puzzle_ReqInfo
    {
        public class data
        {
            public bool isOpen;
        }
    }
}
