namespace c2a
{
    /// <summary>
    /// Minor ids of the account server's replies (major Protocol.LOGIN = 241); each is the minor of its Af request.
    /// </summary>
    public enum accountProtocol
    {
        LOGIN = 80,
        ACCOUNT_GET_BIND = 87,
        ACCOUNT_BIND = 88,
        ACCOUNT_UNBIND = 89,
        FAST_LOGIN_CLOSE_CHECK = 97,
        FAST_LOGIN_STATUS = 98,
        FAST_LOGIN_CLOSE = 99
    }
}
