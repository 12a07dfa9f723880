namespace c2a
{
    /// <summary>
    /// R_Login.result, the account server's answer to Af150 (241/80). SUCCESS is the same code as ret_login_success.
    /// </summary>
    public enum LoginResult
    {
        ret_login_success = 0,
        SUCCESS = 0,
        ret_login_newer_in = 1,
        ret_token_mismatch = 2,
        ret_session_expired = 3,
        ret_login_incapable = 4,
        ret_login_banned = 5,
        ret_account_expired = 6,
        ret_client_obsolete = 7,
        ret_invalid_parameter = 8
    }
}
