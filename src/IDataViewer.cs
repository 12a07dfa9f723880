/// <summary>A list row that shows one T: the row's data, and how it shows it.</summary>
public interface IDataViewer<T>
{
    T Data { get; set; }

    void SetGroupValue(T data);
}
