namespace c2g
{
    /// <summary>
    /// The player group (major ModuleType.CGPlayer = 2).
    /// </summary>
    public static class CG_Player
    {
        /// <summary>
        /// Minor ids: S_BuyVipPrivateGift answers make_C0227 (2/39). S_ChangeVipLevel is the VIP notice
        /// ProtocolManage names COMMAND_PlayerInfo_Not_VIPValue; no caller names its number or
        /// S_UpdateVIPInfo's, free minors are used.
        /// </summary>
        public enum ID
        {
            S_ChangeVipLevel = 6,
            S_UpdateVIPInfo = 7,
            S_BuyVipPrivateGift = 39
        }
    }
}
