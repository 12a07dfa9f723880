/// <summary>
/// A healing drop of a monster: at GiveBloodHpPer of its health (a fraction, 0.5 for half) it gives
/// BloodNum potions of BloodType that heal the player's cards by BloodHealNum.
/// </summary>
public struct DropBloodStruct
{
    public float GiveBloodHpPer;
    public int BloodType;
    public int BloodHealNum;
    public int BloodNum;
}
