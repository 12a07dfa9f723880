/// <summary>Window messages an activity adds to WinMsgType, used cast to it; numbered after its members.</summary>
public enum EWindowMsgType
{
    UpdateDreamGift = 10000,
}
