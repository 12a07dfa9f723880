/*
 * Read by WorldBossMgr, which copies each row's name and damage, keeps totalDamage and turns rank
 * into text.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 7/21, the answer to make_C0715_WorldBossDamageList.
    /// </summary>
    public class S_WorldBossDamageList
    {
        public class data
        {
            public List<core.BossLevelDamageInfo.data> damageList = new List<core.BossLevelDamageInfo.data>();
            public long totalDamage;
            public int rank;
        }
    }
}
