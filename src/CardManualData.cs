/// <summary>
/// A card's entry in the card manual: the card the player has owned.
/// </summary>
public class CardManualData
{
    public int cardId;
    public RefCard cardData;

    public CardManualData(int _cardId)
    {
        cardId = _cardId;
        cardData = RefCard.GetCardData(_cardId);
    }
}
