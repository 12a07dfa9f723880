namespace core.ProtoEnum
{
    /// <summary>
    /// S_EnterGame.result, the game server's answer to C0200 (2/0).
    /// </summary>
    public enum LoginResult
    {
        Succeed = 0,
        enter_queue = 1,
        fail_thirdPlat_VerifyFaild = 2
    }
}
