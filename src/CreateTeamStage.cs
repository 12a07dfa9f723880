using UnityEngine;

/// <summary>
/// Character creation (CharacterCreationScene), for an account with no role: the leader picked
/// (PlayerInforMgr.creatSelectId, one of the tutorial's 1029–1032; the first when none is picked)
/// is played in the tutorial fight (bus 101: TeachDungeon on the level of that id), whose script asks
/// for the role list again (TeachCommand.NotifyRequireRoleList); Game.OnGetRoleList then enters the
/// game with the new role.
/// </summary>
public class CreateTeamStage : MonoBehaviour
{
    private const int FirstTeachId = 1029;

    void Start()
    {
        PlayerInforMgr mgr = PluginSingleton<PlayerInforMgr>.Instance;
        if (mgr.creatSelectId == 0)
        {
            mgr.creatSelectId = FirstTeachId;
        }
        Send.SendMsg((SendType)101, mgr.creatSelectId, mgr.creatSelectId);
    }
}
