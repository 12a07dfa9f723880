namespace c2g
{
    /// <summary>
    /// Reply 32/28: the times left to explore friends' secret caves changed.
    /// </summary>
    public class S_MineCave_OpenFriendRewardSlotNumUpdate
    {
        public class data
        {
            public int num;
        }
    }
}
