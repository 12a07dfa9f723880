/// <summary>
/// The achievements of a kind of task.
/// </summary>
public class AchieveWindow : PopupWindow<AchieveWindow>
{
    public void OpenWindow(TaskType _type)
    {
        DoOpen();
    }
}
