/// <summary>
/// Values of the settings replies as the profile window names them.
/// </summary>
public static class PacketInfoIdDefine
{
    /// <summary>
    /// S_ChangePlayerIconBorder.ret: Ok is the success code (core.ProtoEnum.SettingResult.NEW_INVASION).
    /// </summary>
    public enum SettingResult
    {
        Ok = 0
    }
}
