namespace c2a
{
    /// <summary>
    /// Minor ids in CmdGroup_Login: R_AccountMoveIn answers Af152.
    /// </summary>
    public enum CmdLogin
    {
        CmdLogin_AccountMoveIn = 82
    }
}
