using UnityEngine;

/// <summary>
/// The AI of a monster: it waits at its birth point until an enemy comes within its warning range
/// or hits it, fights, and walks back to the birth point when it has no target (canPatrol).
/// </summary>
public class MobAI : BaseAI
{
    public bool canPatrol = true;
    private Vector3 birthPos;
    private bool hasBirthPos;

    public MobAI(BaseFightObj _owner) : base(_owner)
    {
    }

    public void SetBirthPos(Vector3 pos)
    {
        birthPos = pos;
        hasBirthPos = true;
    }

    protected override void Idle()
    {
        inBattle = false;
        if (canPatrol && hasBirthPos && owner.CanMove() && !SkillUtility.WithinTheRange(owner.position, birthPos, PluginSingleton<GeneralDefine>.Instance.MinMoveStopDistance))
        {
            owner.commandMng.Push(new Command.Move(birthPos));
        }
    }
}
