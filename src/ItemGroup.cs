using UnityEngine;

public class ItemGroup : UIGroup
{
}
