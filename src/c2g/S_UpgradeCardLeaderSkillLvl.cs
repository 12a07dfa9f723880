using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/19: a leader skill was upgraded.
    /// </summary>
    public class S_UpgradeCardLeaderSkillLvl
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
