/// <summary>
/// What a tutorial step (RefTeach) does.
/// </summary>
public enum TeachCommand
{
    ShowWord = 1,
    ShowHand = 2,
    ShowTip = 3,
    Clear = 4,
    StopAtk = 5,
    ResumeAtk = 6,
    ReleaseSkill = 7,
    CameraMove = 8,
    OtherMove = 9,
    NotifyRequireRoleList = 10,
}
