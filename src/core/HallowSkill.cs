namespace core
{
    /// <summary>
    /// A hallow skill and its level.
    /// </summary>
    public class HallowSkill
    {
        public class data
        {
            public int skillId;
            public int level;
        }
    }
}
