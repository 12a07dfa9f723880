/// <summary>
/// Major ids by module: CGPlayer is the player group (2).
/// </summary>
public enum ModuleType
{
    CGPlayer = 2
}
