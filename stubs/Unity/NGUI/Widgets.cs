// Stand-in for NGUI 2.x (Tasharen): widgets that keep their state (colour, depth, pivot, text, sprite
// name, texture); there is no renderer. As in NGUI 2.x a widget's size in pixels is its transform's
// scale times its relative size: (1, 1) for sprites and textures, the printed text size for labels.
using System.Text;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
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

    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;
    [SerializeField] int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>As NGUI: changing the pivot moves the transform so that the widget stays where it was drawn.</summary>
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value)
            {
                return;
            }
            Vector2 before = LocalMin();
            mPivot = value;
            Vector2 after = LocalMin();
            Transform t = transform;
            Vector3 pos = t.localPosition;
            pos.x = Mathf.Round(pos.x + before.x - after.x);
            pos.y = Mathf.Round(pos.y + before.y - after.y);
            t.localPosition = pos;
        }
    }

    /// <summary>No atlas or font pixels here: keeps the scale and snaps the position to whole pixels, as NGUI does.</summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 scale = t.localScale;
        int width = Mathf.RoundToInt(scale.x);
        int height = Mathf.RoundToInt(scale.y);
        Vector3 pos = t.localPosition;
        pos.z = Mathf.RoundToInt(pos.z);
        bool centredX = mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom;
        bool centredY = mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right;
        pos.x = width % 2 == 1 && centredX ? Mathf.Floor(pos.x) + 0.5f : Mathf.Round(pos.x);
        pos.y = height % 2 == 1 && centredY ? Mathf.Ceil(pos.y) - 0.5f : Mathf.Round(pos.y);
        t.localPosition = pos;
    }

    /// <summary>The widget's size in units of its transform's scale (NGUI's relativeSize).</summary>
    internal virtual Vector2 RelativeSize
    {
        get { return Vector2.one; }
    }

    /// <summary>NGUI's pivotOffset: where the widget's rectangle lies around its transform's origin.</summary>
    internal Vector2 PivotOffset
    {
        get
        {
            Vector2 v = Vector2.zero;
            if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom)
            {
                v.x = -0.5f;
            }
            else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight)
            {
                v.x = -1f;
            }
            if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right)
            {
                v.y = 0.5f;
            }
            else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight)
            {
                v.y = 1f;
            }
            return v;
        }
    }

    /// <summary>The four corners of the widget in its own (unscaled) space.</summary>
    internal Vector3[] LocalCorners()
    {
        Vector2 size = RelativeSize;
        Vector2 offset = PivotOffset;
        float x0 = offset.x * size.x;
        float x1 = (offset.x + 1f) * size.x;
        float y0 = (offset.y - 1f) * size.y;
        float y1 = offset.y * size.y;
        return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
    }

    /// <summary>The bottom-left corner in the parent's space.</summary>
    Vector2 LocalMin()
    {
        Vector3 corner = LocalCorners()[0];
        Vector3 scale = transform.localScale;
        return new Vector2(corner.x * scale.x, corner.y * scale.y);
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    [SerializeField] string mText = string.Empty;
    [SerializeField] int mMaxLineWidth = 0;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = Vector2.one;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    /// <summary>Width in pixels at which the text wraps; 0 for no wrapping.</summary>
    public int lineWidth
    {
        get { return mMaxLineWidth; }
        set { mMaxLineWidth = value; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set { mEffectDistance = value; }
    }

    /// <summary>
    /// The printed size of the text in pixels (this game's NGUI addition): relativeSize, the size in units
    /// of the font size, times the label's scale, which in NGUI 2.x is the font size in pixels.
    /// </summary>
    public Vector2 labelSizePixel
    {
        get
        {
            Vector2 size = RelativeSize;
            Vector3 scale = transform.localScale;
            return new Vector2(size.x * scale.x, size.y * scale.y);
        }
    }

    /// <summary>
    /// The printed text measured with a plain font: a wide (CJK, full-width) character takes one font
    /// size, any other half of it; a line is one font size high. Colour codes ([rrggbb], [-]) print
    /// nothing, and the text wraps at lineWidth as NGUI wraps it.
    /// </summary>
    internal override Vector2 RelativeSize
    {
        get
        {
            float scaleX = transform.localScale.x;
            float wrapWidth = mMaxLineWidth > 0 && scaleX > 0f ? mMaxLineWidth / scaleX : 0f;
            string[] lines = WrapText(StripEncoding(mText), wrapWidth).Split('\n');
            float width = 0f;
            foreach (string line in lines)
            {
                width = Mathf.Max(width, LineWidth(line));
            }
            return mText.Length == 0 ? Vector2.zero : new Vector2(width, lines.Length);
        }
    }

    internal static float CharWidth(char c)
    {
        bool wide = (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
            || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6);
        return wide ? 1f : 0.5f;
    }

    static float LineWidth(string line)
    {
        float width = 0f;
        foreach (char c in line)
        {
            width += CharWidth(c);
        }
        return width;
    }

    static bool IsHex(char c)
    {
        return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
    }

    /// <summary>NGUI's colour encoding: [rrggbb] starts a colour, [-] ends it; neither is printed.</summary>
    internal static string StripEncoding(string text)
    {
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '[')
            {
                if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']')
                {
                    i += 2;
                    continue;
                }
                if (i + 7 < text.Length && text[i + 7] == ']')
                {
                    bool hex = true;
                    for (int j = 1; j <= 6; j++)
                    {
                        hex &= IsHex(text[i + j]);
                    }
                    if (hex)
                    {
                        i += 7;
                        continue;
                    }
                }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    /// <summary>Breaks lines longer than width (in font sizes) at the last space, or else before the character that overflows.</summary>
    static string WrapText(string text, float width)
    {
        if (width <= 0f)
        {
            return text;
        }
        StringBuilder result = new StringBuilder();
        foreach (string paragraph in text.Split('\n'))
        {
            if (result.Length > 0)
            {
                result.Append('\n');
            }
            StringBuilder line = new StringBuilder();
            float lineWidth = 0f;
            foreach (char c in paragraph)
            {
                float w = CharWidth(c);
                if (lineWidth + w > width && line.Length > 0)
                {
                    string current = line.ToString();
                    int space = current.LastIndexOf(' ');
                    if (c != ' ' && space > 0)
                    {
                        result.Append(current.Substring(0, space)).Append('\n');
                        line.Clear().Append(current.Substring(space + 1));
                    }
                    else
                    {
                        result.Append(current.TrimEnd(' ')).Append('\n');
                        line.Clear();
                    }
                    lineWidth = LineWidth(line.ToString());
                    if (c == ' ' && line.Length == 0)
                    {
                        continue;
                    }
                }
                line.Append(c);
                lineWidth += w;
            }
            result.Append(line);
        }
        return result.ToString();
    }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = string.Empty;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? string.Empty; }
    }

    Vector3 mPixelSize;

    /// <summary>No atlas here: a sprite's pixel size is the scale it had at its first MakePixelPerfect, and later calls bring it
    /// back to that size, as NGUI sets it from the atlas each time.</summary>
    public override void MakePixelPerfect()
    {
        if (mPixelSize == Vector3.zero)
        {
            mPixelSize = transform.localScale;
        }
        transform.localScale = mPixelSize;
        base.MakePixelPerfect();
    }
}

public class UISlicedSprite : UISprite
{
    [SerializeField] bool mFillCenter = true;

    public bool fillCenter
    {
        get { return mFillCenter; }
        set { mFillCenter = value; }
    }
}

public class UIFilledSprite : UISprite
{
    [SerializeField] float mFillAmount = 1f;

    /// <summary>How much of the sprite is shown, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    /// <summary>The texture shown: the one set here, else the material's.</summary>
    public Texture mainTexture
    {
        get
        {
            if (mTexture != null)
            {
                return mTexture;
            }
            return mMat != null ? mMat.mainTexture : null;
        }
        set
        {
            mTexture = value;
            if (mMat != null)
            {
                mMat.mainTexture = value;
            }
        }
    }

    /// <summary>The texture's material, made when it is first asked for, as NGUI does.</summary>
    public Material material
    {
        get
        {
            if (mMat == null)
            {
                mMat = new Material((Material)null);
                mMat.mainTexture = mTexture;
            }
            return mMat;
        }
        set { mMat = value; }
    }
}

/// <summary>A batch of widgets sharing a material; without a renderer no batch is ever built.</summary>
public class UIDrawCall : MonoBehaviour
{
    public bool isClipped
    {
        get { return false; }
    }

    public Material ClippedMaterial
    {
        get { return null; }
    }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);
    readonly BetterList<UIDrawCall> mDrawCalls = new BetterList<UIDrawCall>();

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>Centre x, y and size z, w of the clipped area, in the panel's space; a size of 0 clips nothing.</summary>
    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>The draw calls that render the panel: nothing is drawn here, so the list stays empty.</summary>
    public BetterList<UIDrawCall> drawCalls
    {
        get { return mDrawCalls; }
    }

    internal bool IsClipping
    {
        get { return mClipRange.z > 0f && mClipRange.w > 0f; }
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}
