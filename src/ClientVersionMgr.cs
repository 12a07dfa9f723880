public class ClientVersionMgr : Singleton<ClientVersionMgr>
{
}
