using UnityEngine;

public class CombatViewGroup : UIGroup
{
}
