namespace c2a
{
    /// <summary>
    /// Major id of the account server's replies, as the account move-in names it.
    /// </summary>
    public enum CmdGroup
    {
        CmdGroup_Login = 241
    }
}
