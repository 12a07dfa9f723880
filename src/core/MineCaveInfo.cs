namespace core
{
    /// <summary>
    /// A mine cave in the cave list (32/16): its type and whether it is open.
    /// </summary>
    public class MineCaveInfo
    {
        public class data
        {
            public MineCaveType caveId;
            public bool isOpen;
        }
    }
}
