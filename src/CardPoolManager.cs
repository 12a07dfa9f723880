using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card views of the team screens, kept for reuse: RequireCard places one in a slot (a kept
/// one if there is one, else a copy of the shared card view), Recycle hides one and keeps it.
/// </summary>
public class CardPoolManager
{
    private readonly Stack<GameObject> pool = new Stack<GameObject>();

    public GameObject RequireCard(GameObject _parent)
    {
        while (pool.Count > 0)
        {
            GameObject card = pool.Pop();
            // A kept view is gone if the window that held it was destroyed.
            if (card != null)
            {
                card.transform.SetParent(_parent.transform, false);
                card.transform.localPosition = Vector3.zero;
                card.SetActive(true);
                return card;
            }
        }
        return NGUITools.AddChild(_parent, CommonControlMgr.Instance.ViewCard);
    }

    public void Recycle(GameObject _card)
    {
        if (_card == null || pool.Contains(_card))
        {
            return;
        }
        _card.SetActive(false);
        pool.Push(_card);
    }
}
