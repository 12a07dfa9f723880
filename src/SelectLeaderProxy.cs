using UnityEngine;

public class SelectLeaderProxy : UIGroup
{
}
