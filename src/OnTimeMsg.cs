/// <summary>
/// The clock bus: Launch sends ONE_SECOND each second (and ONE_MINUTE …); every tenth second also
/// goes out as X10Second.
/// </summary>
public class OnTimeMsg : MessageBus<OnTimeMsgType>
{
    static int seconds;

    public static new void SendMsg(OnTimeMsgType type, params object[] _objs)
    {
        MessageBus<OnTimeMsgType>.SendMsg(type, _objs);
        if (type == OnTimeMsgType.ONE_SECOND && ++seconds % 10 == 0)
            MessageBus<OnTimeMsgType>.SendMsg(OnTimeMsgType.X10Second, OnTimeMsgType.X10Second);
    }
}
