// Stands in for NGUI 3.x: UIBasicSprite, UISprite, UITexture, UI2DSprite, UISpriteData and UIAtlas.
using System;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    float fill = 1f;
    public bool invert;

    public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIBasicSprite
{
    public string spriteName;

    /// <summary>The atlas entry for spriteName; no atlas is loaded here, so none.</summary>
    public UISpriteData GetAtlasSprite() { return null; }
}

public class UITexture : UIBasicSprite { }

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

public class UISpriteData { }

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
}
