/*
 * Keeps the server's daily counters and the recovery timers of the buyable values, filled by the
 * replies to 4/1, 4/2 and 4/18. Init registers the three reply handlers, and Clear removes the
 * same three and resets all the state. A 4/1 reply replaces the whole counter table, while a 4/2
 * reply changes one counter. A 4/18 reply fills the RefreshInfo picked by its money type.
 */
using System;
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The day's counters (DailyRefresh_ValueType) and the recovering values (energy, skill points,
/// tower-defence tries, mine diggers): how many were bought today and when the next one comes.
/// A changed counter is told with WinMsg DAILY_REFRESH_VALUE_EVENT and DailyValueRefresh (the
/// counter's type as argument).
/// </summary>
public class DailyRefreshValueMgr : PluginSingleton<DailyRefreshValueMgr>
{
    /// <summary>
    /// A value that recovers one at a time: purchases made today and when the next one recovers.
    /// </summary>
    public class RefreshInfo
    {
        public int buyTimes;
        /// <summary>
        /// MinValue means no 4/18 reply has come yet, so GetRecoverTime returns "" until one does.
        /// </summary>
        public DateTime nextRefreshTimeRemain = DateTime.MinValue;

        /// <summary>
        /// "mm:ss" to the next recovery ("" when none is due).
        /// </summary>
        public string GetRecoverTime()
        {
            TimeSpan left = nextRefreshTimeRemain - PluginSingleton<VersionMgr>.Instance.Now;
            // Minutes are the whole TotalMinutes and are not capped at 59: 125 seconds left gives
            // "02:05", and 3700 seconds gives "61:40".
            return left <= TimeSpan.Zero ? string.Empty : string.Format("{0:D2}:{1:D2}", (int)left.TotalMinutes, left.Seconds);
        }

        public string GetRecoverTips()
        {
            string time = GetRecoverTime();
            // A past or unset recovery time gives an empty string, which shows the full-value text
            // instead of a countdown.
            return string.IsNullOrEmpty(time) ? GameMessage.GetLang("RecoverFull") : GameMessage.GetLang("RecoverNext", time);
        }
    }

    /// <summary>
    /// Types the server never sent read as 0 through GetDailyRefreshValue.
    /// </summary>
    private readonly Dictionary<DailyRefresh_ValueType, int> values = new Dictionary<DailyRefresh_ValueType, int>();
    public RefreshInfo powerRecoverRefreshInfo = new RefreshInfo();
    public RefreshInfo skillPointRecoverRefreshInfo = new RefreshInfo();
    public RefreshInfo tdActivityRefreshInfo = new RefreshInfo();
    public RefreshInfo mineDiggerRefreshInfo = new RefreshInfo();
    public RefreshInfo godRefreshInfo = new RefreshInfo();

    /// <summary>
    /// The skill points that recover by themselves (buying may go above).
    /// </summary>
    public int Max_Skill_Point
    {
        get { return RefGeneral.GetIntValue("MaxSkillPoint", 0); }
    }

    public void Init()
    {
        // Clear must unregister these same method and id pairs, so a handler added here must be
        // removed there as well.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(4, 1, S0401_AllRefreshDailyValue, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(4, 2, S0402_RefreshDailyValue, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(4, 18, S0412_QuerySpecialMoneyRefreshInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(4, 1, S0401_AllRefreshDailyValue);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(4, 2, S0402_RefreshDailyValue);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(4, 18, S0412_QuerySpecialMoneyRefreshInfo);
        values.Clear();
        // New objects replace the old ones, so a RefreshInfo fetched before Clear keeps its old
        // data.
        powerRecoverRefreshInfo = new RefreshInfo();
        skillPointRecoverRefreshInfo = new RefreshInfo();
        tdActivityRefreshInfo = new RefreshInfo();
        mineDiggerRefreshInfo = new RefreshInfo();
        godRefreshInfo = new RefreshInfo();
    }

    public void Send_C0401_AllRefreshDailyValue()
    {
        Session.session.Send(make_C0401_AllRefreshDailyValue.Make());
    }

    public void Send_QuerySpecialMoneyRefreshInfo(MoneyRefreshType _type)
    {
        Session.session.Send(make_C0412_QuerySpecialMoneyRefreshInfo.Make((int)_type));
    }

    public int GetDailyRefreshValue(DailyRefresh_ValueType _type)
    {
        int value;
        return values.TryGetValue(_type, out value) ? value : 0;
    }

    /// <summary>
    /// Whether a changed counter is one the element levels' tries depend on.
    /// </summary>
    public bool CheckElementChallengeValue(DailyRefresh_ValueType _type)
    {
        return _type == DailyRefresh_ValueType.ElementLevel_ChallengeCount;
    }

    private void S0401_AllRefreshDailyValue(NetworkPacket _msg)
    {
        S_AllRefreshDailyValue.data data = _msg.GetPacketData<S_AllRefreshDailyValue.data>();
        // The full list replaces the table, so a type missing from the reply falls back to 0 and
        // sends no message.
        values.Clear();
        foreach (core.DailyValue.data value in data.values)
        {
            SetValue(value);
        }
    }

    private void S0402_RefreshDailyValue(NetworkPacket _msg)
    {
        S_RefreshDailyValue.data data = _msg.GetPacketData<S_RefreshDailyValue.data>();
        SetValue(data.value);
    }

    private void SetValue(core.DailyValue.data _value)
    {
        DailyRefresh_ValueType type = (DailyRefresh_ValueType)_value.type;
        values[type] = _value.value;
        // Both messages go out once per counter, so a 4/1 reply with n values sends 2n messages.
        WinMsg.SendMsg(WinMsgType.DAILY_REFRESH_VALUE_EVENT, type);
        WinMsg.SendMsg(WinMsgType.DailyValueRefresh, type);
    }

    private void S0412_QuerySpecialMoneyRefreshInfo(NetworkPacket _msg)
    {
        S_QuerySpecialMoneyRefreshInfo.data data = _msg.GetPacketData<S_QuerySpecialMoneyRefreshInfo.data>();
        RefreshInfo info = GetRefreshInfo((MoneyRefreshType)data.type);
        info.buyTimes = data.buyTimes;
        // The server's relative seconds become an absolute time: 90 seconds stores Now + 90 s, and
        // GetRecoverTime then counts down from it.
        info.nextRefreshTimeRemain = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.nextRefreshSeconds);
    }

    private RefreshInfo GetRefreshInfo(MoneyRefreshType _type)
    {
        switch (_type)
        {
            case MoneyRefreshType.power:
                return powerRecoverRefreshInfo;
            case MoneyRefreshType.skillPoint:
                return skillPointRecoverRefreshInfo;
            case MoneyRefreshType.tdActivity:
                return tdActivityRefreshInfo;
            case MoneyRefreshType.mineDigger:
                return mineDiggerRefreshInfo;
            default:
                // Any type other than the four named above writes into godRefreshInfo.
                return godRefreshInfo;
        }
    }
}
