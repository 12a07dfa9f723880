/*
 * Holds the result code, the prizes got and the slot's info.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/26: a reward slot was opened.
    /// </summary>
    public class S_MineCave_OpenRewardSlot
    {
        public class data
        {
            public GeneralErrorResult result;
            /// <summary>
            /// This list starts out empty, but slot has no initializer and stays null until
            /// something assigns it.
            /// </summary>
            public List<core.FightPrize.data> prizes = new List<core.FightPrize.data>();
            public core.SecretSlotInfo.data slot;
        }
    }
}
