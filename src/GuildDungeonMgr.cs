/*
 * Fetches guild dungeon data on request and hands it to whoever is waiting for it.
 * Send_QueryGuildDungeonList leads to the 16/64 reply, which replaces dungeonList.
 * Send_QueryGuildLevelList leads to the 16/65 reply, which rebuilds levelMobList. Each reply then
 * runs every delegate in DungeonListCall or DungeonLevelCall; a delegate stays listed after
 * running unless it was added as one-shot, so it runs again on later replies. Clear drops both
 * handlers and both callback lists.
 */
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The guild dungeons (16/x): the dungeon list and, for the dungeon opened, its levels' monsters
/// with the health they have left. The callbacks run once the matching reply has arrived.
/// </summary>
public class GuildDungeonMgr : PluginSingleton<GuildDungeonMgr>
{
    public List<core.GuildDungeonInfo.data> dungeonList = new List<core.GuildDungeonInfo.data>();
    //关卡id → 该关卡的怪物
    public Dictionary<int, List<GuildLevelMobInfo>> levelMobList = new Dictionary<int, List<GuildLevelMobInfo>>();
    public List<EventDelegate> DungeonListCall = new List<EventDelegate>();
    public List<EventDelegate> DungeonLevelCall = new List<EventDelegate>();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(16, 64, S1040_QueryGuildDungeonList, true);
        handler.RegisterHandler(16, 65, S1041_QueryGuildLevelList, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(16, 64, S1040_QueryGuildDungeonList);
        handler.UnregisterHandler(16, 65, S1041_QueryGuildLevelList);
        DungeonListCall.Clear();
        DungeonLevelCall.Clear();
    }

    public void Send_QueryGuildDungeonList() { Session.session.Send(make_C1040_QueryGuildDungeonList.Make()); }
    /// <summary>
    /// _refID picks the dungeon whose levels and monsters come back in the 16/65 reply.
    /// </summary>
    public void Send_QueryGuildLevelList(int _refID) { Session.session.Send(make_C1041_QueryGuildLevelList.Make(_refID)); }

    private void S1040_QueryGuildDungeonList(NetworkPacket _msg)
    {
        dungeonList = _msg.GetPacketData<c2g.S_QueryGuildDungeonList.data>().dungeons;
        EventDelegate.Execute(DungeonListCall);
    }

    private void S1041_QueryGuildLevelList(NetworkPacket _msg)
    {
        c2g.S_QueryGuildLevelList.data data = _msg.GetPacketData<c2g.S_QueryGuildLevelList.data>();
        // Clearing first means levelMobList only ever holds the levels of the dungeon asked for
        // last. If one reply repeats a level id, that level keeps the last mob list.
        levelMobList.Clear();
        foreach (core.GuildLevel.data level in data.levels)
        {
            List<GuildLevelMobInfo> mobs = new List<GuildLevelMobInfo>();
            foreach (core.GuildLevelMob.data mob in level.mobs)
            {
                GuildLevelMobInfo info = new GuildLevelMobInfo();
                info.SetData(mob);
                mobs.Add(info);
            }
            levelMobList[level.levelId] = mobs;
        }
        // The callbacks run only after the whole map is built, so they can read any level of the
        // reply.
        EventDelegate.Execute(DungeonLevelCall);
    }
}
