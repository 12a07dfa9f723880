using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 34/4: the red upgrade began.
    /// </summary>
    public class S_RedUpgrade_BeginUpGrade
    {
        public class data
        {
            public RedUpGradeResult result;
        }
    }
}
