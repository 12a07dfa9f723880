namespace c2g
{
    /// <summary>
    /// Reply 3/2: a card changed (its card struct is left out: no caller names the type).
    /// </summary>
    public class S_CardInfo
    {
        public class data
        {
        }
    }
}
