namespace c2g
{
    /// <summary>
    /// Reply 8/99: a rune was put on.
    /// </summary>
    public class S_PutonRune
    {
        public class data
        {
            public bool success;
        }
    }
}
