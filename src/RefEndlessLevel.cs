/// <summary>
/// A floor of the endless tower (entered as a challenge).
/// </summary>
public class RefEndlessLevel : RefTowerFloor<RefEndlessLevel>
{
}
