using UnityEngine;

public class CardAwakeEffectController : UIGroup
{
}
