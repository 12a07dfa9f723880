namespace c2g
{
    /// <summary>
    /// Reply 2/37: the team level changed.
    /// </summary>
    public class S_TeamLevelChange
    {
        public class data
        {
            public int oldLvl;
            public int lvl;
            public int oldExp;
            public int exp;
            public int OldActivity;
            public int activity;
        }
    }
}
