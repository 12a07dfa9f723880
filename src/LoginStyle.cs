/// <summary>
/// What the login does once the SDK answers: nothing pending, check the login, or sign in to the
/// SDK again (after a logout or an account switch).
/// </summary>
public enum LoginStyle
{
    NONE,
    CheckLogin,
    ReloginSDK,
}
