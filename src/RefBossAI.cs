using System.Collections.Generic;

/// <summary>
/// One step of a boss's scripted behaviour; a boss's steps share an AIGroup and run in ID order.
/// </summary>
public class RefBossAI : RefData<RefBossAI>
{
    public int AIGroup;

    public static List<RefBossAI> GetBossAIList(int group)
    {
        return Rows.FindAll(row => row.AIGroup == group);
    }
}
