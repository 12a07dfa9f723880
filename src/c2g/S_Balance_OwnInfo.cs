namespace c2g
{
    /// <summary>
    /// Reply 33/4: the player's balance arena info.
    /// </summary>
    public class S_Balance_OwnInfo
    {
        public class data
        {
            public core.Balance.player info;
        }
    }
}
