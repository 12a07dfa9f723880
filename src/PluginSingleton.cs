/// <summary>
/// A module that the engine side serves (settings, assets, the protocol handler …): the same one
/// instance as Singleton&lt;X&gt;, read as PluginSingleton&lt;X&gt;.Instance or X.Instance.
/// </summary>
public class PluginSingleton<T> : Singleton<T> where T : class, new()
{
}
