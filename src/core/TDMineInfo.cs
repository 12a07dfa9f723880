using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The cards' health carried between guild fights.
    /// </summary>
    public class TDMineInfo
    {
        public class tdCardInfo
        {
            public long sid;
            public int curHp;
            public int maxHp;
            public int curEnergy;
        }

        public class tdCardList
        {
            public List<tdCardInfo> cardHp = new List<tdCardInfo>();
        }
    }
}
