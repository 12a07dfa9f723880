namespace core
{
    /// <summary>
    /// A cell of a mine cave's grid: its id, MineQuality, MineSlotState and dig progress.
    /// </summary>
    public class MineSlotInfo
    {
        public class data
        {
            public int slotId;
            public int quality;
            public int state;
            public int digNum;
            public int maxNum;
        }
    }
}
