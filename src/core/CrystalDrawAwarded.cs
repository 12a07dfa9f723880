namespace core
{
    /// <summary>
    /// A recent winner of the crystal wheel: his name and the grid he won.
    /// </summary>
    public class CrystalDrawAwarded
    {
        public class data
        {
            public string name = string.Empty;
            public int gridNo;
        }
    }
}
