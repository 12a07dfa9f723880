using UnityEngine;

public class RecyleSellGroup : UIGroup
{
}
