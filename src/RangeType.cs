/// <summary>
/// The shape of a skill's range, as ActorMgr draws it: a circle, a line (a rectangle ahead) or a
/// sector.
/// </summary>
public enum RangeType
{
    Circle,
    Line,
    Sector,
}
