/// <summary>
/// The player notices, named by command (major) and sub-command (minor). The money notice is 2/3 (as
/// PlayerInfoSubCmd.UPDATE_MONEY), the chat notice 2/22, the buff list S01cc (1/204), the icon border
/// change 11/7 and the VIP change the same as c2g.CG_Player.ID.S_ChangeVipLevel. No caller names the
/// level-exp, strength or guide-tip notice's number; free minors of the player group are used.
/// </summary>
public static class ProtocolManage
{
    public enum COMMAND
    {
        PLAYER_S2C = 1,
        PLAYER_MONEY_S2C = 2,
        PLAYER_LEVEL_EXP_S2C = 2,
        PLAYER_STRENGTH_S2C = 2,
        PLAYER_VIP_S2C = 2,
        SOCIAL_S2C = 2,
        GUIDE_S2C = 2,
        SETTING_FUNCTION_S2C = 11
    }

    public enum COMMAND_PlayerInfo
    {
        COMMAND_PlayerInfo_Not_MoneyValue = 3,
        COMMAND_PlayerInfo_Not_LevelExpValue = 4,
        COMMAND_PlayerInfo_Not_StrengthValue = 5,
        COMMAND_PlayerInfo_Not_VIPValue = 6
    }

    public enum COMMAND_Social
    {
        COMMAND_SOCIAL_DENOTICE = 22
    }

    public enum COMMAND_Guide
    {
        COMMAND_Guide_PopTipMessage = 27
    }

    public enum COMMAND_PlayerService
    {
        COMMAND_PLAYER_Not_GetAdditionBuffList = 204
    }

    public enum COMMAND_Setting_Function
    {
        COMMAND_Setting_Function_ChangePlayerIcon = 7
    }
}
