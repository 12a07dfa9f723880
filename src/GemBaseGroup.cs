using UnityEngine;

public class GemBaseGroup : UIGroup
{
}
