namespace Protocols
{
    /// <summary>
    /// Minor ids of the dream gift replies: each name carries its number (S0cfb is 12/0xfb).
    /// </summary>
    public enum E12ProtoNumber
    {
        S0cfb = 251,
        S0cfc = 252
    }
}
