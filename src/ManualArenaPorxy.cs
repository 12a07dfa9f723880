using UnityEngine;

public class ManualArenaPorxy : UIGroup
{
}
