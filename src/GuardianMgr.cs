public class GuardianMgr : Singleton<GuardianMgr>
{
}
