namespace fogs.proto.msg
{
    /// <summary>
    /// Which side a fighter belongs to, as the fight protocol names it.
    /// </summary>
    public enum TargetGroup
    {
        TargetGroup_Enemy = 1
    }
}
