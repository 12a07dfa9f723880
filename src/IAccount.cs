/// <summary>
/// A way of signing in to the account server (Account_MJ, Account_FastLogin,
/// Account_ThirdPlatform); AccountMgr picks one. StartLogin and ReLogin end by giving the callback
/// the user, the user id and the token the game server is entered with.
/// </summary>
public interface IAccount
{
    void Init();

    void Clear();

    void StartLogin(System.Action<string, long, string> callback);

    void ReLogin(System.Action<string, long, string> callback);

    void Logout();
}
