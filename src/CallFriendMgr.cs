/// <summary>
/// The call-back-a-friend activity. Its tab shows by the build flag (VersionMgr.openCallFriend);
/// nothing is kept here until its window asks for its data.
/// </summary>
public class CallFriendMgr : PluginSingleton<CallFriendMgr>
{
    public void Init()
    {
    }

    public void Clear()
    {
    }
}
