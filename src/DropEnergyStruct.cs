/// <summary>
/// An energy drop of a monster: at GiveEnergyHpPer of its health (a fraction, 0.5 for half) it gives
/// EnergyNum potions of EnergyType that give the player's cards EnergyRecoveryNum energy.
/// </summary>
public struct DropEnergyStruct
{
    public float GiveEnergyHpPer;
    public int EnergyType;
    public int EnergyRecoveryNum;
    public int EnergyNum;
}
