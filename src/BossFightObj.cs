/// <summary>
/// A boss: a monster that is a boss and runs the boss AI.
/// </summary>
public class BossFightObj : MobFightObj
{
    protected override void InitAI()
    {
        isBoss = true;
        ai = new BossAI(this);
    }
}
