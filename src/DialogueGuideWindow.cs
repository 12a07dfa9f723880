using UnityEngine;

/// <summary>
/// The guide's overlay: a guide step that points at a widget (GameGuideMgr's START_GUIDE, with the
/// widget found from the step's ClickWindow/ClickWidget) opens it over the screen, and the
/// player's click on that widget ends the step (GUIDE_END with the step's ID), the widget's own
/// click going on as usual.
/// </summary>
public class DialogueGuideWindow : PopupWindow<DialogueGuideWindow>
{
    RefGuide guide;
    GameObject target;

    /// <summary>START_GUIDE: the step and the object it points at (GameGuideMgr.GuideData).</summary>
    public static void OnStartGuide(params object[] _objs)
    {
        GameGuideMgr.GuideData data = (GameGuideMgr.GuideData)_objs[0];
        BaseWindowWrapper<DialogueGuideWindow>.instance.PointAt(data.guide, data.guideObj as GameObject);
    }

    void PointAt(RefGuide _guide, GameObject _target)
    {
        if (_target == null)
        {
            return;
        }
        if (target != null)
        {
            UIEventListener.Get(target).onClick -= OnTargetClick;
        }
        guide = _guide;
        target = _target;
        UIEventListener.Get(target).onClick += OnTargetClick;
        DoOpen();
    }

    void OnTargetClick(GameObject _go)
    {
        UIEventListener.Get(target).onClick -= OnTargetClick;
        DoClose();
        WinMsg.SendMsg(WinMsgType.GUIDE_END, guide.ID);
    }
}
