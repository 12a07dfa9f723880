using UnityEngine;

public class EndlessHpProxy : UIGroup
{
}
