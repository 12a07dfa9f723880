namespace g2c
{
    /// <summary>
    /// Minor ids of the crystal draw replies (major MessageCateory.Activity = 12): CrystalDrawResult answers C0cab,
    /// CrystalDrawPartInfo the part-info request (12/172); no caller names the pond push's number, 175 is free.
    /// </summary>
    public enum ActivityCode
    {
        CrystalDrawResult = 171,
        CrystalDrawPartInfo = 172,
        CrystalDrawPondBOSS = 175
    }
}
