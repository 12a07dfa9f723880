using UnityEngine;

/// <summary>
/// The star evaluation bar of an endless tower fight: full when the fight begins.
/// </summary>
public class EndlessStarProxy : UIProxy
{
    readonly UIProgressBar bar;

    public EndlessStarProxy(GameObject _go) : base(_go)
    {
        bar = _go.GetComponent<UIProgressBar>();
    }

    public void InitEndlessCondition()
    {
        bar.value = 1f;
    }
}
