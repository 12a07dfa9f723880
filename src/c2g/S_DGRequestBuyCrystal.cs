using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 12/252, the answer to make_C0cfc_DGRequestBuyCrystal.
    /// </summary>
    public class S_DGRequestBuyCrystal
    {
        public class data
        {
            public GeneralErrorResult ret;
            public core.DGGiftInfo.data gift;
        }
    }
}
