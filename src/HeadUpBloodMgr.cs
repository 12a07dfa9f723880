using System.Collections.Generic;

/// <summary>
/// The numbers that pop up over actors: damage (plain, critical, parried, element-boosted or
/// -weakened), heals and the dodge and immune words. Each is recorded as a line "sid kind value"
/// (the last hundred are kept).
/// </summary>
public static class HeadUpBloodMgr
{
    private const int Keep = 100;
    public static readonly List<string> shown = new List<string>();

    private static void Show(BaseObject actor, string kind, int value)
    {
        shown.Add(actor.sid + " " + kind + " " + value);
        if (shown.Count > Keep)
        {
            shown.RemoveAt(0);
        }
    }

    public static void Damage(int value, BaseObject actor)
    {
        Show(actor, "Damage", value);
    }

    public static void CritDamage(int value, BaseObject actor)
    {
        Show(actor, "CritDamage", value);
    }

    public static void ParryDamage(int value, BaseObject actor)
    {
        Show(actor, "ParryDamage", value);
    }

    public static void RestraintDamage(int value, BaseObject actor)
    {
        Show(actor, "RestraintDamage", value);
    }

    public static void RefrainedDamage(int value, BaseObject actor)
    {
        Show(actor, "RefrainedDamage", value);
    }

    public static void AddBlood(int value, BaseObject actor)
    {
        Show(actor, "Heal", value);
    }

    public static void DodgeDamage(BaseObject actor)
    {
        Show(actor, "Dodge", 0);
    }

    public static void ImmuneDamage(BaseObject actor)
    {
        Show(actor, "Immune", 0);
    }

    public static void ImmuneBuff(BaseObject actor)
    {
        Show(actor, "ImmuneBuff", 0);
    }
}
