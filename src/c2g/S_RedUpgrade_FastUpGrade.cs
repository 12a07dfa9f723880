using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 34/3: a fast red upgrade.
    /// </summary>
    public class S_RedUpgrade_FastUpGrade
    {
        public class data
        {
            public RedUpGradeResult result;
        }
    }
}
