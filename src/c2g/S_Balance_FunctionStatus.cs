namespace c2g
{
    /// <summary>
    /// Reply 33/25, the answer to make_C2119_Balance_FunctionStatus: times are seconds from now.
    /// </summary>
    public class S_Balance_FunctionStatus
    {
        public class data
        {
            public int status;
            public int model;
            public int openTime;
            public int closeTime;
            public int dayAccountTime;
            public int weekAccountTime;
            public int accountSeconds;
        }
    }
}
