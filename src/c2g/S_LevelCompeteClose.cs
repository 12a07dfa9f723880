namespace c2g
{
    /// <summary>
    /// Reply 16/100: the level competition closed.
    /// </summary>
    public class S_LevelCompeteClose
    {
        public class data
        {
            public bool over;
            public bool isFirstTime;
        }
    }
}
