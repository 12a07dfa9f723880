using System.Collections.Generic;

/// <summary>
/// The sign-in platforms the login choice offers: each SDK config call ("23_…" signs in with that
/// platform) with the text of its button. A device without platform accounts offers none.
/// </summary>
public class TThirdPlatform
{
    public static List<string> configs = new List<string>();
    public static List<string> contents = new List<string>();
}
