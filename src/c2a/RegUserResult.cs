namespace c2a
{
    /// <summary>
    /// R_UserRegistration.result, the answer to Af170 (241/112).
    /// </summary>
    public enum RegUserResult
    {
        ret_reg_succeed = 0
    }
}
