/// <summary>
/// A creature summoned by a fighter; its damage counts for its owner (owenerObj).
/// </summary>
public class SummonFightObj : MobFightObj
{
    public BaseFightObj owenerObj;
}
