namespace core
{
    /// <summary>
    /// A stage box of the secret cave: it opens after boxId slots are opened.
    /// </summary>
    public class TreasureBoxInfo
    {
        public class data
        {
            public int boxId;
            public bool isOpened;
        }
    }
}
