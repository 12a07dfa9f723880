namespace c2g
{
    /// <summary>
    /// Reply 16/116: the power competition closed.
    /// </summary>
    public class S_FightPowerCompeteClose
    {
        public class data
        {
            public bool over;
            public bool isFirstTime;
        }
    }
}
