using UnityEngine;

public class UIMobGroup : UIGroup
{
}
