using System.Collections.Generic;

/// <summary>
/// A finals battlefield: the attacking and the defending guild, their players ranked together by
/// score.
/// </summary>
public class GuildBattlefield
{
    public GuildBattleInfo attackGuild = new GuildBattleInfo();
    public GuildBattleInfo defendGuild = new GuildBattleInfo();

    public void SetData(c2g.S_GuildFinals_BattlefieldInfo.data _data)
    {
        attackGuild.SetData(_data.attackGuild);
        defendGuild.SetData(_data.defendGuild);
        List<ArenaOpponentInfo> all = new List<ArenaOpponentInfo>();
        all.AddRange(attackGuild.GetAllRank());
        all.AddRange(defendGuild.GetAllRank());
        all.Sort((a, b) => b.score.CompareTo(a.score));
        for (int i = 0; i < all.Count; i++)
        {
            all[i].ranking = i + 1;
        }
    }

    /// <summary>
    /// Both guilds' players, best ranking first.
    /// </summary>
    public List<ArenaOpponentInfo> GetAllRank()
    {
        List<ArenaOpponentInfo> all = new List<ArenaOpponentInfo>();
        all.AddRange(attackGuild.GetAllRank());
        all.AddRange(defendGuild.GetAllRank());
        all.Sort(ArenaOpponentInfo.Sort);
        return all;
    }
}
