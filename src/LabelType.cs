/// <summary>
/// What a count-up label (UIGrowthValue) shows: a gain ("+n"), or a trial's score.
/// </summary>
public enum LabelType
{
    Growth,
    TrailScore,
}
