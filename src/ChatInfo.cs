/// <summary>
/// One chat message as the chat list shows it: who sent it, when (seconds), its text and the raw
/// content that may hold a link (dmyx://…). A message with no sender name is a system notice.
/// </summary>
public class ChatInfo
{
    public core.ProtoEnum.ChatType chatType;
    public long cid;
    public string name = string.Empty;
    public int icon;
    public int borderId;
    public int vipLevel;
    public int sendTime;
    public string message = string.Empty;
    public string content = string.Empty;

    public ChatInfo(core.ChatMsg.data _msg)
    {
        chatType = (core.ProtoEnum.ChatType)_msg.chatType;
        cid = _msg.cid;
        name = _msg.name;
        icon = _msg.icon;
        borderId = _msg.borderId;
        vipLevel = _msg.vipLevel;
        sendTime = _msg.sendTime;
        message = _msg.message;
        content = _msg.content;
    }

    public bool IsSelf()
    {
        return cid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id;
    }
}
