// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture) and the atlas types a sprite
// reads (UIAtlas, UISpriteData). They keep what is set on them and draw nothing; a sprite's atlas is
// a blank placeholder whose sprite rectangle is the sprite's own size. Written from the game's
// calls; it is not NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public delegate void OnRenderCallback(Material mat);

    public int width = 100;
    public int height = 100;
    public int depth;
    public Color color = Color.white;
    /// <summary>Called each frame (from LateUpdate) with the widget's material, as NGUI calls it when drawing.</summary>
    public OnRenderCallback onRender;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>A plain widget has no material of its own.</summary>
    public virtual Material material { get { return null; } }

    void LateUpdate()
    {
        if (onRender != null) onRender(material);
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;

    /// <summary>The sprite's atlas: the shared blank placeholder.</summary>
    public UIAtlas atlas { get { return UIAtlas.placeholder; } }

    /// <summary>The atlas's material.</summary>
    public override Material material { get { return atlas.spriteMaterial; } }

    /// <summary>The sprite's rectangle in the placeholder atlas: its own size at the origin.</summary>
    public UISpriteData GetAtlasSprite()
    {
        return new UISpriteData { x = 0, y = 0, width = width, height = height };
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : Object
{
    public Material spriteMaterial;

    static UIAtlas blank;

    /// <summary>One shared blank atlas: a 1024x1024 blank texture on a plain material.</summary>
    internal static UIAtlas placeholder
    {
        get
        {
            if (blank == null || blank.spriteMaterial == null)
            {
                Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                mat.mainTexture = new Texture2D(1024, 1024, TextureFormat.RGB24, false) { name = "Atlas" };
                blank = new UIAtlas { name = "Atlas", spriteMaterial = mat };
            }
            return blank;
        }
    }
}

public class UISpriteData
{
    public int x, y, width, height;
}
