using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/20: a passive skill was upgraded.
    /// </summary>
    public class S_UpgradeCardPassiveSkillLvl
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
