/// <summary>
/// The AI of a card: with autoSelect it picks its own targets, else it keeps to the target the
/// player selected; with autoCastSkill it casts its active skill itself. needNotice lets it notice
/// enemies before any of its side is attacked.
/// </summary>
public class PlayerAI : BaseAI
{
    public bool autoSelect = true;
    public bool needNotice;
    public BaseFightObj selectTarget;

    public PlayerAI(BaseFightObj _owner) : base(_owner)
    {
        autoCastSkill = false;
    }

    protected override BaseFightObj ChooseTarget()
    {
        if (!autoSelect)
        {
            if (selectTarget != null && !selectTarget.IsDeath())
            {
                return selectTarget;
            }
            if (!inBattle)
            {
                return null;
            }
        }
        BaseFightObj target = base.ChooseTarget();
        if (target != null && needNotice && !inBattle)
        {
            IntoBattle(target);
        }
        return target;
    }
}
