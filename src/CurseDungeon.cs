/// <summary>
/// An endless-tower floor: the curse floor: monsters under the level's curse skills (the level's monster skills).
/// </summary>
public class CurseDungeon : EndlessDungeon
{
}
