namespace c2g
{
    /// <summary>
    /// Reply 16/80, the answer to make_C1050_AppStoreScoreRequest.
    /// </summary>
    public class S_AppStoreScoreRequest
    {
        public class data
        {
            public bool open;
        }
    }
}
