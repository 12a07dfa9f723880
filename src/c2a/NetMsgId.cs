namespace c2a
{
    /// <summary>
    /// Major ids by scope: the game server's login group and the account server's group.
    /// </summary>
    public enum NetMsgId
    {
        net_scope_join_world = 1,
        net_scope_join_login_server = 241
    }
}
