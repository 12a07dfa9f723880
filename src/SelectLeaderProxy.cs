using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leader pick of a fight screen: the heroes (fighter ids) who can become leader, a slot each,
/// the current leader not among them.
/// </summary>
public class SelectLeaderProxy : UIProxy
{
    const int SlotCount = 3;
    readonly GameObject[] slots = new GameObject[SlotCount];

    public SelectLeaderProxy(GameObject _go) : base(_go)
    {
        for (int i = 0; i < SlotCount; i++)
        {
            slots[i] = _go.GetChildControl<Transform>("Select/Grd_Hero/" + i).gameObject;
        }
    }

    public void SetData(int _curLeader, List<int> _showIds)
    {
        for (int i = 0; i < SlotCount; i++)
        {
            slots[i].SetActive(i < _showIds.Count);
            if (i < _showIds.Count)
            {
                slots[i].name = _showIds[i].ToString();
            }
        }
    }
}
