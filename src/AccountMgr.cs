/// <summary>
/// Picks one account implementation and exposes it as AccountLogic: the third-platform account on a
/// third platform, otherwise fast-login or MJ depending on VersionMgr.fastLogin; the chosen one is
/// initialized immediately.
/// </summary>
public class AccountMgr:Singleton<AccountMgr>
{
    private IAccount accountObj = null;
    public IAccount AccountLogic { get { return accountObj; } }
    

    public void Init()
    {
        if(PluginSingleton<ThirdPlatformMgr>.Instance.IsThirdPlatform())
        {
            accountObj = Singleton<Account_ThirdPlatform>.Instance;
        }
        else 
        {
            if(PluginSingleton<VersionMgr>.Instance.fastLogin)
            {
                accountObj = Singleton<Account_FastLogin>.Instance;
            }
            else
            {
                accountObj = Singleton<Account_MJ>.Instance;
            }
            
        }

        accountObj.Init();
    }

    public void Clear()
    {
        // Does nothing before Init has run, while accountObj is still null.
        if(accountObj != null)
        {
            accountObj.Clear();
        }
    }
}
