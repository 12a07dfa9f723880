namespace Protocols
{
    /// <summary>
    /// Major id of the activities (12).
    /// </summary>
    public enum EMessageCatalog
    {
        MsgCatalog12 = 12
    }
}
