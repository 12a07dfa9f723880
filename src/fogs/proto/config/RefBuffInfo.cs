namespace fogs.proto.config
{
    /// <summary>
    /// A buff: the attribute it changes by a fixed amount and a proportion (in ten-thousandths),
    /// both growing with the skill level.
    /// </summary>
    public class RefBuffInfo : RefData<RefBuffInfo>
    {
        public BuffType BuffType;
        public int FixedValue;
        public int FixedGrowth;
        public int Proportion;
        public int ProportionGrowth;

        public static RefBuffInfo GetRefBuffInfo(int id)
        {
            return Find(id);
        }

        public int GetFixedValue(int level)
        {
            return FixedValue + FixedGrowth * (level - 1);
        }

        public int GetProportion(int level)
        {
            return Proportion + ProportionGrowth * (level - 1);
        }
    }
}
