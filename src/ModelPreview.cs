using UnityEngine;

/// <summary>
/// A card's 3D model shown on a window's texture: the model object (loaded through the engine, so a
/// blank one here), turned by dragging the texture; a click makes it act.
/// </summary>
public class ModelPreview
{
    public readonly int modelId;
    public readonly GameObject model;

    public ModelPreview(int modelId, GameObject model)
    {
        this.modelId = modelId;
        this.model = model;
    }

    /// <summary>A click on the avatar: the model plays its show animation.</summary>
    public void ClickAvatar(GameObject go)
    {
        ClickAvatar(true);
    }

    /// <summary>The model's show animation, with its sound or not: it changes nothing the game reads.</summary>
    public void ClickAvatar(bool playSound)
    {
    }

    /// <summary>A drag on the avatar turns the model about its upright axis.</summary>
    public void DragAvatar(GameObject go, Vector2 delta)
    {
        model.transform.Rotate(new Vector3(0f, -delta.x, 0f));
    }
}
