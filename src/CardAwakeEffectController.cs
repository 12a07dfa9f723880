using UnityEngine;

/// <summary>
/// The show of a card's awakening, on the NGUI camera: the card before (its model) turns into the
/// card after a second later; RestartFSM plays it from the start.
/// </summary>
public class CardAwakeEffectController : MonoBehaviour
{
    public RefCard beforeAwakeCardData;
    public RefCard afterAwakeCardData;
    GameObject shown;

    public void RestartFSM()
    {
        CancelInvoke();
        ShowModel(beforeAwakeCardData);
        Invoke("ShowAfter", 1f);
    }

    void ShowAfter()
    {
        ShowModel(afterAwakeCardData);
    }

    void ShowModel(RefCard _card)
    {
        if (shown != null)
        {
            Destroy(shown);
        }
        shown = _card != null ? Instantiate(Resources.Load<GameObject>("Model/" + _card.ModelID), transform) : null;
    }
}
