using UnityEngine;

public class RecyleMeltGroup : UIGroup
{
}
