// Stand-in for the NGUI library: the sprites (UIBasicSprite, UISprite), UITexture and UIAtlas. Nothing
// is drawn: they hold the sprite name, texture, type, flip and fill the game sets.
using UnityEngine;

/// <summary>Abstract in NGUI; here a placeholder prefab can make one when asked for it.</summary>
public class UIBasicSprite : UIWidget
{
    /// <summary>Chip is the game's own addition to its build of NGUI.</summary>
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced, Chip }

    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Type type = Type.Simple;
    public Flip flip = Flip.Nothing;
    float fill = 1f;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }
