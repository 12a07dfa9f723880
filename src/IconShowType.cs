/// <summary>
/// How an activity's entry shows, as the activity list says: hidden, shown, or shown with a reward
/// waiting.
/// </summary>
public enum IconShowType
{
    eIST_No = 0,
    eIST_Show = 1,
    IconShowTypeHasReward = 2,
}
