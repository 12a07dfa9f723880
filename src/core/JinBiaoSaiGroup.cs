namespace core
{
    /// <summary>
    /// A championship group: its number and the attacking and defending players.
    /// </summary>
    public class JinBiaoSaiGroup
    {
        public class data
        {
            public int groupNo;
            public int attackerServerId;
            public long attackerCid;
            public int defenderServerId;
            public long defenderCid;
        }
    }
}
