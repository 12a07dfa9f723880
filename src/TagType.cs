/// <summary>
/// A red-dot badge: on a main city button (MainWindow) or the mail button of the resource bar.
/// Toggle is the badge of the folding function panel, the sum of the buttons inside it.
/// </summary>
public enum TagType
{
    Toggle,
    Lottery,
    Challenge,
    Guardian,
    Arena,
    Guild,
    Friend,
    Bag,
    Cultivate,
    Hero,
    Equip,
    Task,
    SonyActCumulativeRecharge,
    Activity,
    Championship,
    Shop,
    HappySeven,
    Boss,
    mail,
}
