using UnityEngine;

/// <summary>
/// The life bar of what an endless tower fight guards: full when the fight begins.
/// </summary>
public class EndlessHpProxy : UIProxy
{
    readonly UIProgressBar bar;

    public EndlessHpProxy(GameObject _go) : base(_go)
    {
        bar = _go.GetChildControl<UIProgressBar>("UIPrg_Hp");
    }

    public void InitEndlessCondition()
    {
        bar.value = 1f;
    }
}
