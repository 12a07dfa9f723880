using System.Collections.Generic;

namespace DataConfig
{
    /// <summary>
    /// A star condition of a level: what it checks, its arguments and the text that shows it
    /// (the text's {0} {1} … are the arguments).
    /// </summary>
    public class RefLevelCondition : RefData<RefLevelCondition>
    {
        public LevelCondition Condition;
        public List<string> ArgumentList = new List<string>();
        public string Comment;

        public static RefLevelCondition GetRef(int id)
        {
            return Find(id);
        }

        public string GetComment()
        {
            return GameMessage.GetLang(Comment, ArgumentList.ToArray());
        }
    }
}
