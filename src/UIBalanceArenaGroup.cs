using UnityEngine;

public class UIBalanceArenaGroup : UIGroup
{
}
