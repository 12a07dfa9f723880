/// <summary>A listener of the message buses (WinMsg, Send, OnTimeMsg): the message's values in order.</summary>
public delegate void BroadcastCallBack(params object[] _objs);
