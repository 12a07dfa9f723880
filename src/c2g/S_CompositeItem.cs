using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply the result of an item merge.
    /// </summary>
    public class S_CompositeItem
    {
        public class data
        {
            public bool success;
            public ItemCompositeType type;
            public int gold;
            public int successobjid;
            public int failedobjid;
            public int failedchip;
            public int chipnum;
        }
    }
}
