namespace Championship
{
    /// <summary>
    /// A fighting pair of a championship room: the attacker and the defender he fights.
    /// </summary>
    public class GroupInfo
    {
        public int groupNo;
        private PlayerID attacker = new PlayerID();
        private PlayerID defender = new PlayerID();

        public void SetData(core.JinBiaoSaiGroup.data _data)
        {
            groupNo = _data.groupNo;
            attacker.serverId = _data.attackerServerId;
            attacker.cid = _data.attackerCid;
            defender.serverId = _data.defenderServerId;
            defender.cid = _data.defenderCid;
        }

        public PlayerID GetDefender()
        {
            return defender;
        }
    }
}
