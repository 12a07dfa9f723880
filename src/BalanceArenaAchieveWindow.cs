/// <summary>
/// Declares a window wrapper type that adds nothing to its base class.
/// </summary>
public class BalanceArenaAchieveWindow : BaseWindowWrapper<BalanceArenaAchieveWindow>
{
	public BalanceArenaAchieveWindow() : base() { }
}
