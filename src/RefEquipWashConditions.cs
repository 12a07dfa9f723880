/// <summary>
/// The VIP level a way of rewashing equipment needs.
/// </summary>
public class RefEquipWashConditions : RefTable<EquipWashType, RefEquipWashConditions>
{
    public EquipWashType WashType;
    public int VipLevel;

    protected override EquipWashType RowKey
    {
        get { return WashType; }
    }

    public static RefEquipWashConditions GetEquipWashConditions(EquipWashType type)
    {
        return Find(type);
    }
}
