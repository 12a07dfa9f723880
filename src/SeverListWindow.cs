using UnityEngine;

/// <summary>
/// The server list of the login screen: one row a server of the list the account server sent
/// (LoginMgr.serverList); a row's click shows that server on the login screen and closes the list.
/// </summary>
public class SeverListWindow : PopupWindow<SeverListWindow>
{
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UISv_Server/UIGrid/Container_Server");
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        rows.Clear();
        foreach (ServerInfo info in Singleton<LoginMgr>.Instance.serverList.Values)
        {
            ServerInfo server = info;
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = server.number + " " + server.name;
            row.GetChildControl<UILabelEx>("Lbl_Status").text = GetServerLoadStateDesc(server.load);
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => Select(server));
        }
    }

    /// <summary>The text of a server's load, the language text named "ServerLoad_" and the load.</summary>
    public static string GetServerLoadStateDesc(int _load)
    {
        return GameMessage.GetLang("ServerLoad_" + _load);
    }

    void Select(ServerInfo _server)
    {
        Singleton<LoginMgr>.Instance.ShowSelectSever(_server);
        DoClose();
    }
}
