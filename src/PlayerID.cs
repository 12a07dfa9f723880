/// <summary>
/// A player across servers: his server and his id there.
/// </summary>
public class PlayerID
{
    public int serverId;
    public long cid;

    public bool Equals(int _serverId, long _cid)
    {
        return serverId == _serverId && cid == _cid;
    }
}
