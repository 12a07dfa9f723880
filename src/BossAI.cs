using System.Collections.Generic;

/// <summary>
/// The AI of a boss: a monster's, plus a scripted step list (RefBossAI rows in ID order) a
/// dungeon can replace, e.g. by its final steps near the end of a world-boss fight.
/// </summary>
public class BossAI : MobAI
{
    public List<RefBossAI> commandList = new List<RefBossAI>();

    public BossAI(BaseFightObj _owner) : base(_owner)
    {
    }

    public void ReplaceCommand(List<RefBossAI> commands)
    {
        commandList = new List<RefBossAI>(commands);
        owner.commandMng.Clear();
    }
}
