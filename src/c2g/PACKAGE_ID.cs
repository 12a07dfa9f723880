namespace c2g
{
    /// <summary>
    /// Major id of the balance arena (33).
    /// </summary>
    public enum PACKAGE_ID
    {
        MSG_ID_BALANCE = 33
    }
}
