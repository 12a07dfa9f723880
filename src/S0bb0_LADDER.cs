/// <summary>
/// The ladder arena's fight replies (major SysId._ID_11_LADDER_ARENA).
/// </summary>
public static class S0bb0_LADDER
{
    public static class Protocol
    {
        /// <summary>
        /// Minor ids; each name carries its number (the minor of its C0bxx request).
        /// </summary>
        public enum Type
        {
            __ID_181_BEGINSEARCH = 181,
            __ID_182_BEGINFIGHT = 182,
            __ID_183_COMMITROUNDRESULT = 183,
            __ID_194_GIVEUP = 194
        }
    }
}
