namespace c2g
{
    /// <summary>
    /// Reply 32/27: a treasure box changed.
    /// </summary>
    public class S_MineCave_TreasureBoxUpdate
    {
        public class data
        {
            public core.TreasureBoxInfo.data box;
        }
    }
}
