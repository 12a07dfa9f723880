/*
 * Carries prize rows, each naming a PrizeType with an id and count, plus three integer fields:
 * index, sequence and times.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/23, the answer to make_C2117_Balance_DrawCardInfo.
    /// </summary>
    public class S_Balance_DrawCardInfo
    {
        public class data
        {
            public List<prize> prizes = new List<prize>();
        }

        public class prize
        {
            public int index;
            public int sequence;
            public int times;
            public PrizeType type;
            public int id;
            public int count;
        }
    }
}
