/// <summary>
/// Minor ids of the chat notices: AckMsgNotify is the chat notice 2/22 (the same as ProtocolManage.COMMAND_Social.COMMAND_SOCIAL_DENOTICE);
/// no caller names BattleChatAck's number, 23 is free.
/// </summary>
public enum CmdType
{
    AckMsgNotify = 22,
    BattleChatAck = 23
}
