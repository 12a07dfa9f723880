namespace core
{
    /// <summary>
    /// A break-through of a card: the card, its id, the new skill (newSkillId) or the attribute
    /// (buffType) or passive skill (skillId) it raises, by proValue.
    /// </summary>
    public class CardBreak
    {
        public class data
        {
            public long cardSid;
            public int bId;
            public int proValue;
            public int buffType;
            public int skillId;
            public int newSkillId;
        }
    }
}
