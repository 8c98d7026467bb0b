// Stands in for NGUI's widgets and panels (UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite,
// UILabel, UIPanel, UIDrawCall, UIAtlas). Nothing is drawn: each widget only keeps its state
// (text, spriteName, color, fillAmount, depth, size) for the code and the player's `show` to read.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
    int mWidth = 100;
    int mHeight = 100;

    public Color color = Color.white;

    public int depth;

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public float aspectRatio
    {
        get { return mHeight == 0 ? 0f : (float)mWidth / mHeight; }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    // Sizes come from art that is not there, so the widget keeps its size.
    public virtual void MakePixelPerfect()
    {
    }
}

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

public class UILabel : UIWidget
{
    string mText = "";

    public int fontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UIPanel : UIRect
{
    public int depth;
    public UIDrawCall.Clipping clipping;
    public Vector2 clipOffset;
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        SoftClip,
    }
}

// An atlas of sprites; here a blank placeholder.
public class UIAtlas : MonoBehaviour
{
}
