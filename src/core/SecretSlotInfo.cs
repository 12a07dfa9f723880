namespace core
{
    /// <summary>
    /// A slot of a secret cave: whether it is opened, the uniform item it gave and who opened it.
    /// </summary>
    public class SecretSlotInfo
    {
        public class data
        {
            public int slotId;
            public bool isOpen;
            public int uniformId;
            public int count;
            public string playerName = string.Empty;
        }
    }
}
