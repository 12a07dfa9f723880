using System.Collections.Generic;

/// <summary>
/// What a monster drops as its HP falls: for each entry i, at GiveBloodHpPer[i] (ten-thousandths
/// of its HP) BloodNum[i] potions of BloodType[i] healing BloodHealNum[i], and likewise energy
/// potions (the types are values of the fight's potion kinds).
/// </summary>
public class RefMonsterDrop : RefData<RefMonsterDrop>
{
    public List<int> GiveBloodHpPer = new List<int>();
    public List<int> BloodType = new List<int>();
    public List<int> BloodHealNum = new List<int>();
    public List<int> BloodNum = new List<int>();
    public List<int> GiveEnergyHpPer = new List<int>();
    public List<int> EnergyType = new List<int>();
    public List<int> EnergyRecoveryNum = new List<int>();
    public List<int> EnergyNum = new List<int>();

    public static RefMonsterDrop GetRef(int id)
    {
        return Find(id);
    }
}
