public class ThirdServerListMgr : Singleton<ThirdServerListMgr>
{
}
