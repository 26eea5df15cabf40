// Replacement for NGUI (Tasharen Entertainment): UIRect, UIWidget and the widgets (UILabel, UISprite, UITexture, UI2DSprite), UIAtlas, UIPanel, UIDrawCall. They keep the values set on them; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // One edge of the rectangle, placed relative to its anchor target: relative is the fraction of the
    // target's size (0 = left/bottom, 1 = right/top) and absolute a pixel offset from there.
    public class AnchorPoint
    {
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }

    // The nearest UIRect above this one in the hierarchy.
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect rect = t.GetComponent<UIRect>();
                if (rect != null)
                {
                    return rect;
                }
            }
            return null;
        }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Where the pivot sits inside the rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.
    Vector2 pivotOffset
    {
        get { return new Vector2(((int)pivot % 3) * 0.5f, 1f - ((int)pivot / 3) * 0.5f); }
    }

    // Snaps the widget to whole pixels at unit scale.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
    }

    // Fits the BoxCollider on this object to the widget's rectangle.
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            Vector2 po = pivotOffset;
            box.center = new Vector3((0.5f - po.x) * width, (0.5f - po.y) * height, box.center.z);
            box.size = new Vector3(width, height, box.size.z);
        }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UI2DSprite : UIBasicSprite
{
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;

    // Takes the texture's own size, then snaps like any widget.
    public override void MakePixelPerfect()
    {
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
        base.MakePixelPerfect();
    }
}

public class UIAtlas : MonoBehaviour
{
    // Sprites that use this atlas are drawn from the replacement when one is set.
    public UIAtlas replacement;
}

public class UIPanel : UIRect
{
    public int depth;
    float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}

public class UIDrawCall : MonoBehaviour
{
    // Destroys every draw call object.
    public static void ReleaseAll()
    {
        foreach (UIDrawCall dc in Object.FindObjectsOfType<UIDrawCall>())
        {
            Object.Destroy(dc.gameObject);
        }
    }
}
