namespace c2g
{
    /// <summary>
    /// Reply 10/17: the guild war went to another stage.
    /// </summary>
    public class S_GuildWar_StageUpdate
    {
        public class data
        {
            public int state;
            public int stageRemainTime;
        }
    }
}
