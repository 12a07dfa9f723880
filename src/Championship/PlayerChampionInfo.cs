namespace Championship
{
    /// <summary>
    /// The player in the championship: signed up, a reward to claim, auto-fight results to see,
    /// still fighting, and his room and group (0 before he enters a room).
    /// </summary>
    public class PlayerChampionInfo
    {
        public bool applyStatus;
        public bool rewardStatus;
        public bool autoFight;
        public bool isFighting;
        public int roomNo;
        public int groupNo;

        public void SetData(core.JinBiaoSaiPlayer.data _data)
        {
            applyStatus = _data.applyStatus;
            rewardStatus = _data.rewardStatus;
            autoFight = _data.autoFight;
            isFighting = _data.isFighting;
            roomNo = _data.roomNo;
            groupNo = _data.groupNo;
        }
    }
}
