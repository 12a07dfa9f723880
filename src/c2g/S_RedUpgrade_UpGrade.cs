using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 34/1: a red upgrade step.
    /// </summary>
    public class S_RedUpgrade_UpGrade
    {
        public class data
        {
            public RedUpGradeResult result;
        }
    }
}
