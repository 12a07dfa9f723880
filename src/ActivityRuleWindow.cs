/// <summary>
/// An activity's rules: shown by the rules window, with the title a language key.
/// </summary>
public class ActivityRuleWindow : BaseWindowWrapper<ActivityRuleWindow>
{
    public void OpenRuleWindow(string _titleKey, string _content)
    {
        BaseWindowWrapper<RuleWindow>.instance.OpenAndShowRule(GameMessage.GetLang(_titleKey), _content);
    }
}
