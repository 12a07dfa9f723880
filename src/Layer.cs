/// <summary>
/// The render layers the game puts its objects on.
/// </summary>
public static class Layer
{
    public const int TeamMember = 8;
    public const int MobLayer = 9;
    public const int NGUILayer = 5;
}
