/// <summary>
/// A floor of the level tower (entered as a hard challenge).
/// </summary>
public class RefLevelTower : RefTowerFloor<RefLevelTower>
{
}
