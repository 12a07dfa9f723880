namespace core.ProtoEnum
{
    /// <summary>
    /// A chat channel.
    /// </summary>
    public enum ChatType
    {
        Private = 2
    }
}
