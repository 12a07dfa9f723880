/// <summary>
/// Which door an endless-tower fight came through: the tower's challenge, its hard challenge, or the
/// activity tower (where HP and rage carry over between fights).
/// </summary>
public enum TowerEntranceType
{
    TE_Challenge,
    TE_HardChallenge,
    ACTIVITY,
}
