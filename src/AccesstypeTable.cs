/// <summary>
/// How the platform signs the player in: none (the game's own accounts), verify (the platform
/// checks the token, fast login from the SDK), verify2 (the platform also gives the server list).
/// </summary>
public enum AccesstypeTable
{
    none,
    verify,
    verify2
}
