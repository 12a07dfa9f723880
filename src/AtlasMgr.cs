public class AtlasMgr : Singleton<AtlasMgr>
{
}
