/// <summary>
/// An endless-tower floor: the protect floor: a frenzied floor fought like any other.
/// </summary>
public class ProtectDungeon : EndlessDungeon
{
}
