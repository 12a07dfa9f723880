using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rows of a window's list: copies of a row template, under the template's parent (a UIGrid),
/// each named by its place in the list.
/// </summary>
public class RowList
{
    readonly GameObject template;
    readonly UIGrid grid;
    readonly List<GameObject> rows = new List<GameObject>();

    public RowList(GameObject _window, string _templatePath)
    {
        template = _window.GetChildControl<Transform>(_templatePath).gameObject;
        template.SetActive(false);
        grid = template.transform.parent.GetComponent<UIGrid>();
    }

    public void Clear()
    {
        foreach (GameObject row in rows)
            Object.Destroy(row);
        rows.Clear();
    }

    public GameObject AddRow()
    {
        GameObject row = NGUITools.AddChild(grid.gameObject, template);
        row.name = rows.Count.ToString();
        row.SetActive(true);
        rows.Add(row);
        grid.repositionNow = true;
        return row;
    }

    /// <summary>Replaces the rows with one a reward, shown by an ItemGroup.</summary>
    public void ShowRewards(IEnumerable<RewardStruct> _rewards)
    {
        Clear();
        foreach (RewardStruct reward in _rewards)
        {
            ItemGroup item = new ItemGroup();
            item.InitGroup(AddRow());
            item.SetGroupValue(reward, true);
        }
    }
}
