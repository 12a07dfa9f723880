using UnityEngine;

public class BreakProGroup : UIGroup
{
}
