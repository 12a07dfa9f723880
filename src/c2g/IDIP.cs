namespace c2g
{
    /// <summary>
    /// Minor ids of the guild broadcasts: line 1 is S_DelMember (16/23).
    /// </summary>
    public enum IDIP
    {
        s2c_guild_broadcast_line_1 = 23
    }
}
