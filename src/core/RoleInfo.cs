/*
 * Plain fields of one role as the role list sends them, with no logic; a new data has zero
 * numbers, false flags and a null name.
 */
namespace core
{
    /// <summary>
    /// A role in the role list (S_RoleList), which PlayerInfo.SetData takes.
    /// </summary>
    public class RoleInfo
    {
        public class data
        {
            /// <summary>
            /// Held as a long, like the cid fields of the other player records.
            /// </summary>
            public long id;
            public string name;
            public int iconId;
            public int borderId;
            public int teamLevel;
            public int exp;
            public int vipLevel;
            public int money;
            public int crystal;
            public int platinum;
            public int activity;
            public int tdActivity;
            public int skillPoint;
            public bool worldBossAutoFight;
        }
    }
}
