/// <summary>
/// The stages the game moves between; StageMgr.LoadStage loads one.
/// </summary>
public enum GameStage
{
    Launch,
    LoginScreen,
    // Character creation for an account with no role.
    CreateTeamStageID,
    City,
    Guild,
    // A fight.
    Dungeon,
}
