using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leader pick of a fight screen: the heroes (fighter ids) who can become leader, a slot each,
/// beside the current leader.
/// </summary>
public class SelectLeaderProxy : UIProxy
{
    const int SlotCount = 3;
    readonly GameObject[] slots = new GameObject[SlotCount];
    int curLeader;

    public SelectLeaderProxy(GameObject _go) : base(_go)
    {
        for (int i = 0; i < SlotCount; i++)
        {
            slots[i] = _go.GetChildControl<Transform>("Select/Grd_Hero/" + i).gameObject;
        }
    }

    public void SetData(int _curLeader, List<int> _showIds)
    {
        curLeader = _curLeader;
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
