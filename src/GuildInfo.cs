using System;
using System.Collections.Generic;
using Config;

/// <summary>
/// The player's guild as the guild info reply carries it; sid 0 means no guild.
/// </summary>
public class GuildInfo
{
    public long sid = 0;
    public string name = string.Empty;
    public int icon = 0;
    public string desc = string.Empty;
    public int rank = 0;
    public int historyDonate = 0;
    public RefGuildLevel guildLevel = null;
}
