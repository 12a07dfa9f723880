using UnityEngine;

/// <summary>
/// The "VS" mark of the sky (manual) arena's fight screen.
/// </summary>
public class ManualArenaPorxy : UIProxy
{
    public ManualArenaPorxy(GameObject _go) : base(_go)
    {
    }
}
