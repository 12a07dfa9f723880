/// <summary>
/// The one instance of a game module, made on first use: Singleton&lt;X&gt;.Instance, or X.Instance
/// for a module that derives from it.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}
