using System.Collections.Generic;

/// <summary>
/// A step of a tutorial (Group): what it does with its parameter, what ends it and what starts
/// it (with TriggerParam, e.g. a delay in milliseconds). A tutorial's steps run in ID order.
/// </summary>
public class RefTeach : RefData<RefTeach>
{
    public int Group;
    public TeachCommand TeachCommand;
    public string CommandParam = string.Empty;
    public EndType EndType;
    public TriggerType TriggerType;
    public int TriggerParam;

    /// <summary>
    /// The steps of a tutorial in order, as a new list.
    /// </summary>
    public static List<RefTeach> GetTeachList(int group)
    {
        List<RefTeach> steps = Rows.FindAll(step => step.Group == group);
        steps.Sort((a, b) => a.ID.CompareTo(b.ID));
        return steps;
    }

    public string GetCommandParam()
    {
        return CommandParam;
    }
}
