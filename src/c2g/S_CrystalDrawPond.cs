namespace c2g
{
    /// <summary>
    /// Reply 12/175: the crystal wheel's pool and its last winner changed.
    /// </summary>
    public class S_CrystalDrawPond
    {
        public class data
        {
            public int pond;
            public string lastWinner = string.Empty;
        }
    }
}
