namespace c2g
{
    /// <summary>
    /// Reply 32/27: a treasure box changed (the box struct is left out: no caller names its type).
    /// </summary>
    public class S_MineCave_TreasureBoxUpdate
    {
        public class data
        {
        }
    }
}
