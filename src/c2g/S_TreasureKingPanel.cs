namespace c2g
{
    /// <summary>
    /// Reply 12/200: the treasure king activity's panel: its title.
    /// </summary>
    public class S_TreasureKingPanel
    {
        public class data
        {
            public string title = string.Empty;
        }
    }
}
