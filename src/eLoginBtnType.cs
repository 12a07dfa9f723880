/// <summary>
/// The button a day of the seven-day login shows: get now, get tomorrow, got, or get later.
/// </summary>
public enum eLoginBtnType
{
    Get,
    TomorrowGet,
    GotDone,
    GetAgain,
}
