using UnityEngine;

/// <summary>
/// A card shown large: its model on the view's texture (the preview), drawn above the window
/// showing it, and how many of it there are.
/// </summary>
public class ViewGroup : UIGroup
{
    public ModelPreview preview;
    protected UITexture avatar;
    UILabelEx number;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        avatar = _parent.GetChildControl<UITexture>("Tex_Avatar");
        number = _parent.GetChildControl<UILabelEx>("Lbl_Num");
    }

    /// <summary>Shows the card's model over the window; null takes the model away.</summary>
    public virtual void SetCardGroupValue(CardInfo _card, BaseWindow _window)
    {
        ShowModel(_card, _window != null ? _window.Depth + 1 : avatar.depth, true);
    }

    /// <summary>"x" and the count, for more than one.</summary>
    public void SetNumber(int _num)
    {
        number.text = _num > 1 ? "x" + _num : string.Empty;
    }

    protected void ShowModel(CardInfo _card, int _depth, bool _playAnim)
    {
        sid = _card != null ? _card.sId : 0;
        if (preview != null)
        {
            ModelPreviewManager.Instance.DestroyModelPreview(preview, avatar.gameObject, avatar);
            preview = null;
        }
        if (_card == null)
        {
            return;
        }
        avatar.depth = _depth;
        preview = ModelPreviewManager.Instance.CreateModelPreview(_card, avatar, null, _playAnim);
        UIEventListener listener = UIEventListener.Get(avatar.gameObject);
        listener.onClick = preview.ClickAvatar;
        listener.onDrag = preview.DragAvatar;
    }
}
