namespace core.ProtoEnum
{
    /// <summary>
    /// S_ChangePlayerIconBorder.ret; NEW_INVASION is the success code (PacketInfoIdDefine.SettingResult.Ok).
    /// </summary>
    public enum SettingResult
    {
        NEW_INVASION = 0
    }
}
