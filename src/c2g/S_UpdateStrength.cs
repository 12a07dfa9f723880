namespace c2g
{
    /// <summary>
    /// Reply 2/5: the stamina changed.
    /// </summary>
    public class S_UpdateStrength
    {
        public class data
        {
            public int activity;
            public int tdActivity;
        }
    }
}
