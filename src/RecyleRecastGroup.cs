using UnityEngine;

public class RecyleRecastGroup : UIGroup
{
}
