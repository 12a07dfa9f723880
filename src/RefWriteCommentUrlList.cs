/// <summary>
/// The store page a region's players are sent to to write a comment, by region code ("KR2").
/// </summary>
public class RefWriteCommentUrlList : RefTable<string, RefWriteCommentUrlList>
{
    public string Code;
    public string Url;

    protected override string RowKey
    {
        get { return Code; }
    }

    public static RefWriteCommentUrlList GetRef(string code)
    {
        return Find(code);
    }
}
