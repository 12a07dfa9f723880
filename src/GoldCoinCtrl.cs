/// <summary>
/// A gold coin that flies from a dead monster to the gold counter, and adds its gold on arrival
/// (a flying pickup, as a potion is).
/// </summary>
public class GoldCoinCtrl : BloodCtrl
{
}
