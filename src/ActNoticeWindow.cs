/// <summary>
/// The activity notice of the main screen; the activity screen opens on the tab of the notice's
/// kind (actNoticeWindowShowType).
/// </summary>
public class ActNoticeWindow : PopupWindow<ActNoticeWindow>
{
    public ActNoticeType actNoticeWindowShowType;

    public void SetType()
    {
        DoOpen();
    }
}
