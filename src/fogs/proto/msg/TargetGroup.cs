namespace fogs.proto.msg
{
    /// <summary>
    /// Which side a fighter belongs to, as the fight protocol numbers it (BaseFightObj.group).
    /// </summary>
    public static class TargetGroup
    {
        public const int TargetGroup_Enemy = 1;
    }
}
