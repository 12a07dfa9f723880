using UnityEngine;

public class RecyleItemBase : UIGroup
{
}
