using System;

namespace Championship
{
    /// <summary>
    /// When the championship shows on the main screen, begins and ends.
    /// </summary>
    public class ActivityInfo
    {
        public DateTime showTime = DateTime.MaxValue;
        public DateTime beginTime = DateTime.MaxValue;
        public DateTime endTime = DateTime.MaxValue;

        public bool IsBeginning()
        {
            DateTime now = PluginSingleton<VersionMgr>.Instance.Now;
            return now >= beginTime && now < endTime;
        }

        public bool IsEnd()
        {
            return PluginSingleton<VersionMgr>.Instance.Now >= endTime;
        }
    }
}
