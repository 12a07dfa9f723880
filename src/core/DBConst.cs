namespace core
{
    /// <summary>
    /// A server constant (DBConstGameType) and its value.
    /// </summary>
    public class DBConst
    {
        public class data
        {
            public int type;
            public string value = string.Empty;
        }
    }
}
