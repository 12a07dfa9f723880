using UnityEngine;

/// <summary>
/// A stage box of the secret cave's progress bar: the digs it needs, lit once reached, marked once
/// opened. A click opens the box (32/25 answers with its prizes).
/// </summary>
public class TreasureStageGroup : UIGroup
{
    UILabelEx need;
    GameObject reached;
    GameObject opened;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        need = _parent.GetChildControl<UILabelEx>("Lbl_Num");
        reached = _parent.GetChildControl<Transform>("Spt_Light").gameObject;
        opened = _parent.GetChildControl<Transform>("Spt_Opened").gameObject;
        SetOnClickCall(OnOpen);
    }

    public void SetGroupValue(TreaureBox _box, int _progress)
    {
        sid = _box.boxId;
        need.text = _box.boxId.ToString();
        reached.SetActive(_box.boxId <= _progress);
        opened.SetActive(_box.isOpened);
    }

    void OnOpen()
    {
        PluginSingleton<AdventureMineMgr>.Instance.C2019_MineCave_OpenRewardBox((int)sid);
    }
}
