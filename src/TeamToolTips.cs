using UnityEngine;

public class TeamToolTips : UIGroup
{
}
