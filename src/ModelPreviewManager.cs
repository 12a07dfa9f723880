using UnityEngine;

/// <summary>
/// Makes and removes the model previews shown on windows' textures; the modifier scales the
/// previews made after it is set.
/// </summary>
public class ModelPreviewManager : Singleton<ModelPreviewManager>
{
    float modifier = 1f;

    public ModelPreview CreateModelPreview(RefCard card, UITexture avatar, EventDelegate.Callback onLoaded = null, bool isAutoPlayAni = true)
    {
        GameObject model = Object.Instantiate(Resources.Load<GameObject>("Model/" + card.ModelID), avatar.transform);
        model.transform.localScale = Vector3.one * modifier;
        ModelPreview preview = new ModelPreview(card.ModelID, model);
        if (isAutoPlayAni)
            preview.ClickAvatar(false);
        if (onLoaded != null)
            onLoaded();
        return preview;
    }

    public ModelPreview CreateModelPreview(CardInfo card, UITexture avatar, EventDelegate.Callback onLoaded = null, bool isAutoPlayAni = true)
    {
        return CreateModelPreview(card.cardData, avatar, onLoaded, isAutoPlayAni);
    }

    /// <summary>Removes the preview's model and the avatar's click and drag handlers.</summary>
    public void DestroyModelPreview(ModelPreview preview, GameObject avatarControl, UITexture avatar)
    {
        if (avatarControl != null)
        {
            UIEventListener listener = UIEventListener.Get(avatarControl);
            listener.onClick = null;
            listener.onDrag = null;
        }
        if (preview != null)
            Object.Destroy(preview.model);
    }

    public void SetPreviewModifier(float scale)
    {
        modifier = scale;
    }
}
