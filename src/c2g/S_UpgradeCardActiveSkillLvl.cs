using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/16: an active skill was upgraded.
    /// </summary>
    public class S_UpgradeCardActiveSkillLvl
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
