using System.Collections.Generic;

/// <summary>
/// A floor of the endless tower (entered as a challenge).
/// </summary>
public class RefEndlessLevel : RefTowerFloor<RefEndlessLevel>
{
    /// <summary>
    /// The floors, in file order.
    /// </summary>
    public static List<RefEndlessLevel> GetFloors()
    {
        return new List<RefEndlessLevel>(Rows);
    }
}
