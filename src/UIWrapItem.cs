using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list whose rows show data by index: each row object is given to updateItem with the
/// index it now shows. The row objects are the list's children (the first is the row template;
/// a blank one is made when the list has none). Nothing scrolls here, so every row is in view.
/// </summary>
public class UIWrapItem : MonoBehaviour
{
    public delegate void OnUpdateItem(GameObject item, int oldIndex, int curIndex);

    public OnUpdateItem updateItem;

    readonly List<GameObject> rows = new List<GameObject>();
    int count;

    /// <summary>How many rows of data the list shows; setting it binds the rows anew.</summary>
    public int allItemCount
    {
        get { return count; }
        set
        {
            count = value;
            Bind();
        }
    }

    /// <summary>The first row index in view.</summary>
    public int FirstItemIndex
    {
        get { return 0; }
    }

    /// <summary>One past the last row index in view.</summary>
    public int LastItemIndex
    {
        get { return count; }
    }

    /// <summary>Back to the top: every row is bound again.</summary>
    public void ResetPosition()
    {
        Bind();
    }

    void Bind()
    {
        if (rows.Count == 0)
        {
            foreach (Transform child in transform)
                rows.Add(child.gameObject);
            if (rows.Count == 0)
            {
                GameObject item = GameObject.CreatePlaceholder("Item");
                item.transform.SetParent(transform, false);
                rows.Add(item);
            }
        }
        while (rows.Count < count)
        {
            GameObject row = NGUITools.AddChild(gameObject, rows[0]);
            row.name = rows[0].name + rows.Count;
            rows.Add(row);
        }
        for (int i = 0; i < rows.Count; i++)
            rows[i].SetActive(i < count);
        for (int i = 0; i < count; i++)
            if (updateItem != null)
                updateItem(rows[i], i, i);
    }
}
