using UnityEngine;

/// <summary>
/// A fate of a card: lit when it is open; null hides it.
/// </summary>
public class UIFateGroup : UIGroup
{
    GameObject light;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        light = _parent.GetChildControl<Transform>("Spt_Light").gameObject;
    }

    public void SetGroupValue(FateData _fate)
    {
        parent.SetActive(_fate != null);
        light.SetActive(_fate != null && _fate.fateOpen);
    }
}
