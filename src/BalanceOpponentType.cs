/// <summary>
/// Where a balance opponent comes from. An offered opponent is Owen, also written Enermy; a
/// revenge target is Revenge, also written BalanceOpponent_Revenge.
/// </summary>
public enum BalanceOpponentType
{
    Owen = 0,
    Enermy = 0,
    Revenge = 1,
    BalanceOpponent_Revenge = 1,
    HighScore = 2,
}
