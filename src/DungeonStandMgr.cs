using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps fighters of a side from standing on each other: every 0.5 s a fighter standing still
/// within a stand radius of a teammate steps aside (CheckRunOverlap), and a fighter whose stand
/// slot is taken by a dead teammate's substitute keeps its own slot (CheckStandChange).
/// </summary>
public class DungeonStandMgr : Singleton<DungeonStandMgr>
{
    /// <summary>
    /// Gives each side's living cards consecutive stand slots after a death, so the ring has no gap.
    /// </summary>
    public void CheckStandChange()
    {
        CloseGaps(Singleton<ObjectControlMgr>.Instance.attackObjList);
        CloseGaps(Singleton<ObjectControlMgr>.Instance.defendObjList);
    }

    private static void CloseGaps(Dictionary<int, BaseFightObj> list)
    {
        List<PlayerFightObj> players = new List<PlayerFightObj>();
        foreach (BaseFightObj obj in list.Values)
        {
            PlayerFightObj player = obj as PlayerFightObj;
            if (player != null && !player.IsDeath())
            {
                players.Add(player);
            }
        }
        players.Sort((a, b) => a.standIndex.CompareTo(b.standIndex));
        for (int i = 0; i < players.Count; i++)
        {
            players[i].standIndex = i;
        }
    }

    /// <summary>
    /// An idle fighter standing on a teammate steps away from it by a stand radius.
    /// </summary>
    public void CheckRunOverlap()
    {
        float radius = PluginSingleton<GeneralDefine>.Instance.StandRadius;
        List<BaseFightObj> all = Singleton<ObjectControlMgr>.Instance.GetAllCloneList();
        foreach (BaseFightObj obj in all)
        {
            // Only a fighter with a view can be seen overlapping, and only its view ends a move.
            if (obj.IsDeath() || obj.InMove || obj.InAttack || obj.commandMng.hasCommand || !obj.CanMove()
                || Singleton<ObjectViewMgr>.Instance.GetObject(obj.sid) == null)
            {
                continue;
            }
            foreach (BaseFightObj other in all)
            {
                if (other == obj || other.IsDeath() || other.fightGroupType != obj.fightGroupType)
                {
                    continue;
                }
                Vector3 away = obj.position - other.position;
                if (away.magnitude >= radius * 0.5f || obj.sid < other.sid)
                {
                    continue;
                }
                Vector3 dir = away.magnitude > 0 ? away.normalized : obj.forward;
                obj.commandMng.Push(new Command.Move(other.position + dir * radius));
                break;
            }
        }
    }
}
