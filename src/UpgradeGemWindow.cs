/// <summary>
/// The gem tab of the upgrade screen, on the gem chosen.
/// </summary>
public class UpgradeGemWindow : BaseWindowWrapper<UpgradeGemWindow>
{
    public GemInfo selectGem;
}
