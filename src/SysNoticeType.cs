/// <summary>
/// Which system notice NoticeWindow shows: the one before entering the game, or the one inside it.
/// </summary>
public enum SysNoticeType
{
    BeforeGame,
    AfterGameNotice,
}
