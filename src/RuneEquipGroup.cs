using UnityEngine;

public class RuneEquipGroup : UIGroup
{
}
