namespace c2g
{
    /// <summary>
    /// Minor id of the share reward reply (19/4, the answer to make_C1304).
    /// </summary>
    public enum cardLevelupProtocol
    {
        FACEBOOK_SHARE_REWARD = 4
    }
}
