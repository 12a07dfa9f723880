namespace c2g
{
    /// <summary>
    /// Reply 11/8: the player's name changed.
    /// </summary>
    public class S_ChangePlayerName
    {
        public class data
        {
            public bool success;
            public string name;
        }
    }
}
