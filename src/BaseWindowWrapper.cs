/// <summary>
/// The base of a window class X : BaseWindowWrapper&lt;X&gt;: its one instance, made on first use, and
/// Open/Close as callbacks for buttons.
/// </summary>
public abstract class BaseWindowWrapper<T> : BaseWindow where T : BaseWindowWrapper<T>
{
    public static T instance
    {
        get { return (T)WindowManager.Instance.GetWindow(typeof(T)); }
    }

    public static void Open()
    {
        instance.DoOpen();
    }

    public static void Close()
    {
        instance.DoClose();
    }
}
