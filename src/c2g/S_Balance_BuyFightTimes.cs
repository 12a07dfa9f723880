namespace c2g
{
    /// <summary>
    /// Reply 33/16: fights were bought.
    /// </summary>
    public class S_Balance_BuyFightTimes
    {
        public class data
        {
        }
    }
}
