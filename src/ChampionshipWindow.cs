/// <summary>
/// The championship.
/// </summary>
public class ChampionshipWindow : PopupWindow<ChampionshipWindow>
{
}
