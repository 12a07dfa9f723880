/// <summary>
/// The card tab of the upgrade screen, on the card chosen (null for none).
/// </summary>
public class UpgradeCardWindow : BaseWindowWrapper<UpgradeCardWindow>
{
    public CardInfo selectCard;
}
