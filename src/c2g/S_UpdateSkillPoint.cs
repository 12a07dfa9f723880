namespace c2g
{
    /// <summary>
    /// Reply 2/16: the skill points changed.
    /// </summary>
    public class S_UpdateSkillPoint
    {
        public class data
        {
            public int skillPoint;
        }
    }
}
