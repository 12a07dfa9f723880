using System.Collections.Generic;

namespace Championship
{
    /// <summary>
    /// The championship room the player entered: its players and its fighting groups.
    /// </summary>
    public class RoomInfo
    {
        public List<GroupInfo> groups = new List<GroupInfo>();
        private List<ArenaOpponentInfo> players = new List<ArenaOpponentInfo>();

        public void SetData(core.JinBiaoSaiRoom.data _data)
        {
            players.Clear();
            foreach (core.PlayerRankInfo.data player in _data.players)
            {
                ArenaOpponentInfo info = new ArenaOpponentInfo();
                info.SetData(player);
                players.Add(info);
            }
            groups.Clear();
            foreach (core.JinBiaoSaiGroup.data group in _data.groups)
            {
                GroupInfo info = new GroupInfo();
                info.SetData(group);
                groups.Add(info);
            }
        }

        /// <summary>
        /// The room's entry for the player, or null when he is not in the room.
        /// </summary>
        public ArenaInfo GetArenaInfo(PlayerID _player)
        {
            return players.Find(p => _player.Equals(p.serverId, p.cid));
        }
    }
}
